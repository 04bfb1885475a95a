using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Lorvolin.Bus.Asx.Logic.ASDBRemoteObject
{
    /// <summary>
    /// Passwords read from the database handed on as SecureString (to the HTTP/CGI connections) and back.
    /// </summary>
    public static class SecureStringConverter
    {
        /// <summary>The text as a read-only SecureString; null or empty text gives an empty one.</summary>
        public static SecureString Encode(string plain)
        {
            SecureString secure = new SecureString();
            foreach (char c in plain ?? string.Empty)
            {
                secure.AppendChar(c);
            }
            secure.MakeReadOnly();
            return secure;
        }

        /// <summary>The text a SecureString holds; null gives an empty text.</summary>
        public static string Decode(SecureString secure)
        {
            if (secure == null || secure.Length == 0)
            {
                return string.Empty;
            }
            IntPtr buffer = Marshal.SecureStringToGlobalAllocUnicode(secure);
            try
            {
                return Marshal.PtrToStringUni(buffer);
            }
            finally
            {
                Marshal.ZeroFreeGlobalAllocUnicode(buffer);
            }
        }
    }
}
