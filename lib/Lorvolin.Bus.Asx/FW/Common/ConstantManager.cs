using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;

namespace Lorvolin.Bus.Asx.FW.Common
{
    /// <summary>
    /// The program's settings: the keys and values of Constant.xml beside the program
    /// (&lt;Constant Key="..." Value="..."/&gt; under the root element).
    /// </summary>
    public partial class ConstantManager
    {
        public const string SETTINGS_FILE_NAME = "Constant.xml";

        private static readonly Lazy<ConstantManager> _instance =
            new Lazy<ConstantManager>(() => new ConstantManager(Path.Combine(GetAssemblyPath(), SETTINGS_FILE_NAME)));

        private readonly Dictionary<string, string> _values = new Dictionary<string, string>(StringComparer.Ordinal);

        internal ConstantManager(string path)
        {
            if (!File.Exists(path))
            {
                return;
            }
            foreach (XElement item in XDocument.Load(path).Root.Elements("Constant"))
            {
                string key = (string)item.Attribute("Key");
                if (!string.IsNullOrEmpty(key))
                {
                    _values[key] = (string)item.Attribute("Value") ?? string.Empty;
                }
            }
        }

        public static ConstantManager Instance
        {
            get { return _instance.Value; }
        }

        /// <summary>The folder the program runs from.</summary>
        public static string GetAssemblyPath()
        {
            return AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar);
        }

        public bool CheckKey(string key)
        {
            return key != null && _values.ContainsKey(key);
        }

        /// <exception cref="KeyNotFoundException">the key is not set</exception>
        public string GetAsString(string key)
        {
            string value;
            if (key == null || !_values.TryGetValue(key, out value))
            {
                throw new KeyNotFoundException("Setting not found: " + key);
            }
            return value;
        }

        /// <exception cref="KeyNotFoundException">the key is not set</exception>
        /// <exception cref="FormatException">the value is not a whole number</exception>
        public int GetAsInt(string key)
        {
            return int.Parse(GetAsString(key).Trim(), System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
