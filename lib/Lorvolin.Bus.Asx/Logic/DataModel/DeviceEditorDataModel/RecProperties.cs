using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Lorvolin.Bus.Asx.Logic.DataModel.DeviceEditorDataModel
{
    /// <summary>
    /// The properties of a recorder setting file: one "key=value" line each, in the order of the file.
    /// </summary>
    [Serializable]
    public class RecProperties
    {
        private readonly List<string> _keys = new List<string>();
        private readonly Dictionary<string, string> _values = new Dictionary<string, string>(StringComparer.Ordinal);

        /// <summary>The keys in the order of the file.</summary>
        public IList<string> Keys
        {
            get { return this._keys.AsReadOnly(); }
        }

        /// <summary>Gets a value, or null when the key is absent; setting adds the key at the end when new.</summary>
        public string this[string key]
        {
            get
            {
                string value;
                return this._values.TryGetValue(key, out value) ? value : null;
            }
            set
            {
                if (!this._values.ContainsKey(key))
                {
                    this._keys.Add(key);
                }
                this._values[key] = value ?? string.Empty;
            }
        }

        /// <summary>Whether the key is present.</summary>
        public bool Contains(string key)
        {
            return this._values.ContainsKey(key);
        }

        /// <summary>Gets a value as a number, or the default when absent or not a number.</summary>
        public int GetInt(string key, int defaultValue)
        {
            int value;
            return int.TryParse(this[key], out value) ? value : defaultValue;
        }

        /// <summary>Removes a key.</summary>
        public void Remove(string key)
        {
            if (this._values.Remove(key))
            {
                this._keys.Remove(key);
            }
        }

        /// <summary>Reads "key=value" lines; blank lines and lines starting with '#' are skipped.</summary>
        public static RecProperties Parse(string text)
        {
            RecProperties properties = new RecProperties();
            using (StringReader reader = new StringReader(text ?? string.Empty))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    string trimmed = line.Trim();
                    int separator = trimmed.IndexOf('=');
                    if (trimmed.Length == 0 || trimmed[0] == '#' || separator <= 0)
                    {
                        continue;
                    }
                    properties[trimmed.Substring(0, separator).Trim()] = trimmed.Substring(separator + 1).Trim();
                }
            }
            return properties;
        }

        /// <summary>Writes the properties as "key=value" lines in the order of the file.</summary>
        public override string ToString()
        {
            StringBuilder text = new StringBuilder();
            foreach (string key in this._keys)
            {
                text.Append(key).Append('=').Append(this._values[key]).Append("\r\n");
            }
            return text.ToString();
        }
    }
}
