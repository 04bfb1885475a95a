using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Lorvolin.Bus.Asx.Logic.AsDB
{
    /// <summary>
    /// Helpers shared with the database service: the Triple DES form in which passwords are stored
    /// (Base64 text of the encrypted UTF-8 bytes).
    /// </summary>
    public static class DBCommon
    {
        private static readonly byte[] Key = Encoding.ASCII.GetBytes("ASM300DB-PasswordKey-v01");

        private static readonly byte[] IV = Encoding.ASCII.GetBytes("ASM300IV");

        /// <summary>Decrypts a stored password. False (and an empty text) when the text is not in the stored form.</summary>
        public static bool TDesToString(string encrypted, out string plain)
        {
            plain = string.Empty;
            if (string.IsNullOrEmpty(encrypted))
            {
                return false;
            }
            try
            {
                byte[] data = Convert.FromBase64String(encrypted);
                if (data.Length == 0 || data.Length % 8 != 0)
                {
                    return false;
                }
                using (TripleDES des = TripleDES.Create())
                using (ICryptoTransform decryptor = des.CreateDecryptor(Key, IV))
                {
                    plain = Encoding.UTF8.GetString(decryptor.TransformFinalBlock(data, 0, data.Length));
                }
                return true;
            }
            catch (FormatException)
            {
                return false;
            }
            catch (CryptographicException)
            {
                return false;
            }
        }

        /// <summary>Encrypts a password into the stored form.</summary>
        public static bool StringToTDes(string plain, out string encrypted)
        {
            byte[] data = Encoding.UTF8.GetBytes(plain ?? string.Empty);
            using (TripleDES des = TripleDES.Create())
            using (ICryptoTransform encryptor = des.CreateEncryptor(Key, IV))
            {
                encrypted = Convert.ToBase64String(encryptor.TransformFinalBlock(data, 0, data.Length));
            }
            return true;
        }
    }
}
