// Stand-in for the HTTP authentication of a network device: checks Basic and Digest (MD5, qop=auth)
// credentials against the device's one user, as the cameras and recorders do.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

namespace DeviceSimulator
{
    /// <summary>How a device authenticates its user.</summary>
    public enum AuthMode
    {
        Digest,
        Basic,
        None,
    }

    /// <summary>Checks the Authorization header of a request and makes the challenge of a refusal.</summary>
    public class DigestAuthenticator
    {
        private readonly string _realm;
        private readonly HashSet<string> _nonces = new HashSet<string>();

        public DigestAuthenticator(string realm)
        {
            _realm = realm;
        }

        /// <summary>Whether the header carries the user's credentials in the device's scheme.</summary>
        public bool Check(AuthMode mode, string header, string method, string user, string password)
        {
            if (mode == AuthMode.None)
            {
                return true;
            }
            if (string.IsNullOrEmpty(header))
            {
                return false;
            }
            if (mode == AuthMode.Basic)
            {
                if (!header.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase))
                {
                    return false;
                }
                string pair;
                try
                {
                    pair = Encoding.UTF8.GetString(Convert.FromBase64String(header.Substring(6).Trim()));
                }
                catch (FormatException)
                {
                    return false;
                }
                return pair == user + ":" + password;
            }
            if (!header.StartsWith("Digest ", StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }
            Dictionary<string, string> p = ParseDigest(header.Substring(7));
            string nonce = Get(p, "nonce");
            lock (_nonces)
            {
                if (!_nonces.Contains(nonce))
                {
                    return false;
                }
            }
            if (Get(p, "username") != user || Get(p, "realm") != _realm)
            {
                return false;
            }
            string ha1 = Md5(user + ":" + _realm + ":" + password);
            // The uri is hashed as the header gives it and is never compared with the path of the
            // request, whereas the Digest standard has the server check that both name the same
            // resource.
            string ha2 = Md5(method + ":" + Get(p, "uri"));
            string expected = string.IsNullOrEmpty(Get(p, "qop"))
                ? Md5(ha1 + ":" + nonce + ":" + ha2)
                : Md5(ha1 + ":" + nonce + ":" + Get(p, "nc") + ":" + Get(p, "cnonce") + ":" + Get(p, "qop") + ":" + ha2);
            return string.Equals(expected, Get(p, "response"), StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>The WWW-Authenticate header of a refusal.</summary>
        public string Challenge(AuthMode mode)
        {
            if (mode == AuthMode.Basic)
            {
                return "Basic realm=\"" + _realm + "\"";
            }
            string nonce = Guid.NewGuid().ToString("N");
            lock (_nonces)
            {
                _nonces.Add(nonce);
            }
            return "Digest realm=\"" + _realm + "\", nonce=\"" + nonce + "\", qop=\"auth\", algorithm=MD5";
        }

        private static Dictionary<string, string> ParseDigest(string text)
        {
            var values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            int i = 0;
            while (i < text.Length)
            {
                int eq = text.IndexOf('=', i);
                if (eq < 0)
                {
                    break;
                }
                string key = text.Substring(i, eq - i).Trim(' ', ',');
                string value;
                int next;
                if (eq + 1 < text.Length && text[eq + 1] == '"')
                {
                    int close = text.IndexOf('"', eq + 2);
                    value = text.Substring(eq + 2, close - eq - 2);
                    next = close + 1;
                }
                else
                {
                    int comma = text.IndexOf(',', eq);
                    next = comma < 0 ? text.Length : comma;
                    value = text.Substring(eq + 1, next - eq - 1).Trim();
                }
                values[key] = value;
                i = next + 1;
            }
            return values;
        }

        private static string Get(Dictionary<string, string> values, string key)
        {
            string value;
            return values.TryGetValue(key, out value) ? value : string.Empty;
        }

        private static string Md5(string text)
        {
            using (MD5 md5 = MD5.Create())
            {
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(text));
                var sb = new StringBuilder();
                foreach (byte b in hash)
                {
                    sb.Append(b.ToString("x2"));
                }
                return sb.ToString();
            }
        }
    }
}
