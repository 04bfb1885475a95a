using System;
using System.Collections.ObjectModel;
using Lorvolin.Bus.Asx.FW.CgiLib;

namespace Lorvolin.Bus.Asx.Logic.Equipments
{
    /// <summary>
    /// What a face-matching server reports about itself; kept with the registered server in the database.
    /// </summary>
    [Serializable]
    public class ServerNodeInfoData
    {
        /// <summary>Creates the data.</summary>
        /// <param name="result">Result of asking the server.</param>
        /// <param name="items">Matching nodes of the server.</param>
        /// <param name="serverVersion">Software version of the server.</param>
        /// <param name="ifVersion">Interface version of the server (500 and above: ASF950 interface).</param>
        /// <param name="encryptionSupport">Whether the server supports encryption (0: no).</param>
        /// <param name="particularPersonName">Name of the particular-person list.</param>
        /// <param name="operationMode">Operation mode (negative: unknown, 0: matching only).</param>
        /// <param name="encryptionKey">Encryption key set for the server.</param>
        public ServerNodeInfoData(CatalogInfoCallCgiResult result, Collection<ServerNodeInfoItem> items, string serverVersion,
            int ifVersion, int encryptionSupport, string particularPersonName, int operationMode, string encryptionKey)
        {
            this.Result = result;
            this.Items = items ?? new Collection<ServerNodeInfoItem>();
            this.ServerVersion = serverVersion;
            this.IFVersion = ifVersion;
            this.EncryptionSupport = encryptionSupport;
            this.ParticularPersonName = particularPersonName;
            this.OperationMode = operationMode;
            this.EncryptionKey = encryptionKey;
            this.ParticularPersonServerInfo = new ParticularPersonServerInfoData();
        }

        /// <summary>Result of asking the server.</summary>
        public CatalogInfoCallCgiResult Result { get; set; }

        /// <summary>Matching nodes of the server.</summary>
        public Collection<ServerNodeInfoItem> Items { get; private set; }

        /// <summary>Software version of the server.</summary>
        public string ServerVersion { get; set; }

        /// <summary>Interface version of the server.</summary>
        public int IFVersion { get; set; }

        /// <summary>Whether the server supports encryption (0: no).</summary>
        public int EncryptionSupport { get; set; }

        /// <summary>Name of the particular-person list.</summary>
        public string ParticularPersonName { get; set; }

        /// <summary>Operation mode (negative: unknown, 0: matching only).</summary>
        public int OperationMode { get; set; }

        /// <summary>Encryption key set for the server.</summary>
        public string EncryptionKey { get; set; }

        /// <summary>The server's particular-person function.</summary>
        public ParticularPersonServerInfoData ParticularPersonServerInfo { get; set; }

        /// <summary>Reads the server keys of a face-matching server's catalog answer.</summary>
        internal static ServerNodeInfoData FromAnswer(CgiAnswer answer)
        {
            var items = new Collection<ServerNodeInfoItem>();
            int nodes = answer.GetInt("NODE_COUNT");
            for (int i = 1; i <= nodes; i++)
            {
                items.Add(new ServerNodeInfoItem
                {
                    Guid = answer.GetString("NODE" + i + "_GUID", string.Empty),
                    Name = answer.GetString("NODE" + i + "_NAME", string.Empty),
                });
            }
            var data = new ServerNodeInfoData(CatalogInfoCallCgiResult.OK, items,
                answer.GetString("SERVER_VERSION", string.Empty),
                answer.GetInt("IF_VERSION"),
                answer.GetInt("ENCRYPTION_SUPPORT"),
                answer.GetString("PARTICULAR_PERSON", string.Empty),
                answer.GetInt("OPERATION_MODE", -1),
                string.Empty);
            data.ParticularPersonServerInfo.ChannelAssignment = (ChannelAssignment)answer.GetInt("CHANNEL_ASSIGNMENT");
            return data;
        }
    }
}
