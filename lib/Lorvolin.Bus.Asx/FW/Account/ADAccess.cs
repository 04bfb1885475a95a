/*
 * Checks a log-on name and password against Active Directory by building an LDAP simple bind by
 * hand, sending it over TCP and reading the result code, then maps an accepted name to a database
 * user. GetLDAPUser reads the AD settings from the database service, forms the bind name and calls
 * Bind. It turns network and malformed-answer failures into LDAP_COMMUNICATION_ERROR. Bind encodes
 * the request with Tlv and Concat and unpacks the nested answer with ReadTlv. No state is kept
 * between calls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using Lorvolin.Bus.Asx.Logic.AsDB;
using Lorvolin.Bus.Asx.Logic.DataModel.IndividualSettingDataModel;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;

namespace Lorvolin.Bus.Asx.FW.Account
{
    /// <summary>
    /// Log-on through Active Directory: the name and password are checked by an LDAP simple bind
    /// (user@domain) against the domain controller the database's AD settings name; the user must also be a
    /// user of the database (same log-on name).
    /// </summary>
    public static class ADAccess
    {
        /// <summary>ldapReturnCode when the directory could not be reached or did not answer in LDAP.</summary>
        public const int LDAP_COMMUNICATION_ERROR = 81;

        /// <summary>
        /// Bounds the connect, the send and each read, so a silent server ends in an IOException
        /// after about five seconds per step rather than a hang.
        /// </summary>
        private const int TIMEOUT_MS = 5000;

        /// <summary>LDAP result code of a successful bind.</summary>
        private const int LDAP_SUCCESS = 0;

        /// <summary>
        /// The database user whose name and password the directory accepts; null otherwise. ldapReturnCode is 0
        /// when the directory refused (or AD log-on is not in use, or the user is not in the database), and
        /// LDAP_COMMUNICATION_ERROR when the directory could not be asked.
        /// </summary>
        public static UserDataModel GetLDAPUser(string userId, string password, bool useIPv6, out int ldapReturnCode)
        {
            // Starts at 0 so that every early null return reads as a refusal, not as a
            // communication error.
            ldapReturnCode = 0;
            ADConnectModel ad = new ADConnectModel();
            ASDBRemoteObjectManager.Instance.ASDB.GetADConnectInfo(ref ad);
            // Missing settings, AD log-on switched off, or an empty name or password all return
            // null without contacting the directory.
            if (ad == null || !ad.ADConnectFlag || string.IsNullOrEmpty(ad.ServerAddress) || string.IsNullOrEmpty(userId) || string.IsNullOrEmpty(password))
            {
                return null;
            }
            string bindName = string.IsNullOrEmpty(ad.DomainName) ? userId : userId + "@" + ad.DomainName;
            int result;
            try
            {
                result = Bind(ad.ServerAddress, ad.PortNo, bindName, password, useIPv6);
            }
            catch (Exception ex)
            {
                // Only network and decoding failures become a communication error; any other
                // exception propagates unchanged.
                if (!(ex is IOException || ex is SocketException || ex is InvalidDataException))
                {
                    throw;
                }
                APLog.Print("ADAccess", APLog.LogLevel.ERROR, "LDAP bind to " + ad.ServerAddress + " failed: " + ex.Message);
                ldapReturnCode = LDAP_COMMUNICATION_ERROR;
                return null;
            }
            // Any nonzero result is logged, and ldapReturnCode stays 0.
            if (result != LDAP_SUCCESS)
            {
                APLog.Print("ADAccess", APLog.LogLevel.INFO, "LDAP bind refused for " + bindName + ": " + result);
                return null;
            }
            // The directory accepting the password is not enough: the same log-on name must be a
            // database user, and a sequence number of 0 means there is none.
            int userSeq = ASDBRemoteObjectManager.Instance.ASDB.GetUserCheckInfo(userId);
            UserDataModel user = null;
            if (userSeq == 0 || ASDBRemoteObjectManager.Instance.ASDB.GetUserInfo(userSeq, ref user) != (int)RetValue.OK)
            {
                return null;
            }
            return user;
        }

        /// <summary>Sends an LDAP v3 simple bind and returns the result code of the answer.</summary>
        private static int Bind(string server, int port, string name, string password, bool useIPv6)
        {
            AddressFamily family = useIPv6 ? AddressFamily.InterNetworkV6 : AddressFamily.InterNetwork;
            // Addresses of the other family are ignored, so useIPv6 against a server with only
            // IPv4 addresses fails here with an IOException.
            IPAddress address = Dns.GetHostAddresses(server).FirstOrDefault(a => a.AddressFamily == family);
            if (address == null)
            {
                throw new IOException("No " + family + " address for " + server);
            }
            // The bind request holds version 3, the bind name and the password as simple
            // authentication; the message wraps it with message id 1.
            byte[] bindRequest = Tlv(0x60, Concat(Tlv(0x02, new byte[] { 3 }), Tlv(0x04, Encoding.UTF8.GetBytes(name)), Tlv(0x80, Encoding.UTF8.GetBytes(password))));
            byte[] message = Tlv(0x30, Concat(Tlv(0x02, new byte[] { 1 }), bindRequest));
            using (TcpClient client = new TcpClient(family))
            {
                client.SendTimeout = TIMEOUT_MS;
                client.ReceiveTimeout = TIMEOUT_MS;
                try
                {
                    // The connect is bounded by waiting on ConnectAsync. A refused connection
                    // arrives as an AggregateException and is rewrapped as an IOException so that
                    // GetLDAPUser's filter catches it.
                    if (!client.ConnectAsync(address, port > 0 ? port : 389).Wait(TIMEOUT_MS))
                    {
                        throw new IOException("No answer from " + server);
                    }
                }
                catch (AggregateException ex)
                {
                    throw new IOException("Not connected to " + server + ": " + ex.GetBaseException().Message, ex.GetBaseException());
                }
                NetworkStream stream = client.GetStream();
                stream.Write(message, 0, message.Length);
                BinaryReader reader = new BinaryReader(stream);
                // Reads the envelope, skips the message id and opens the bind response, whose
                // first element is the result code; the rest of the answer is left unread.
                byte[] answer = ReadTlv(reader, 0x30);
                using (BinaryReader body = new BinaryReader(new MemoryStream(answer)))
                {
                    ReadTlv(body, 0x02);
                    byte[] bindResponse = ReadTlv(body, 0x61);
                    using (BinaryReader response = new BinaryReader(new MemoryStream(bindResponse)))
                    {
                        byte[] code = ReadTlv(response, 0x0A);
                        // Big-endian: code bytes {0x00} give 0, and {0x00, 0x31} give 49.
                        return code.Aggregate(0, (value, b) => (value << 8) | b);
                    }
                }
            }
        }

        /// <summary>
        /// Encodes a tag, a definite-form length and the value; a 200-byte value becomes tag, 0x81,
        /// 0xC8, then the 200 bytes.
        /// </summary>
        private static byte[] Tlv(byte tag, byte[] value)
        {
            List<byte> bytes = new List<byte> { tag };
            if (value.Length < 0x80)
            {
                bytes.Add((byte)value.Length);
            }
            else if (value.Length <= 0xFF)
            {
                bytes.Add(0x81);
                bytes.Add((byte)value.Length);
            }
            else
            {
                bytes.Add(0x82);
                bytes.Add((byte)(value.Length >> 8));
                bytes.Add((byte)value.Length);
            }
            bytes.AddRange(value);
            return bytes.ToArray();
        }

        private static byte[] Concat(params byte[][] parts)
        {
            return parts.SelectMany(p => p).ToArray();
        }

        /// <summary>
        /// A wrong tag throws InvalidDataException, which GetLDAPUser counts as a communication
        /// error.
        /// </summary>
        private static byte[] ReadTlv(BinaryReader reader, byte expectedTag)
        {
            byte tag = reader.ReadByte();
            if (tag != expectedTag)
            {
                throw new InvalidDataException(string.Format("LDAP answer: tag 0x{0:X2} where 0x{1:X2} was expected", tag, expectedTag));
            }
            int length = reader.ReadByte();
            // Long form: the low seven bits give the number of length bytes that follow, so 0x82
            // 0x01 0x2C gives 300.
            if ((length & 0x80) != 0)
            {
                int count = length & 0x7F;
                length = 0;
                for (int i = 0; i < count; i++)
                {
                    length = (length << 8) | reader.ReadByte();
                }
            }
            // ReadBytes returns fewer bytes when the stream ends early; the check turns that into
            // an EndOfStreamException, which is an IOException.
            byte[] value = reader.ReadBytes(length);
            if (value.Length != length)
            {
                throw new EndOfStreamException("LDAP answer cut short");
            }
            return value;
        }
    }
}
