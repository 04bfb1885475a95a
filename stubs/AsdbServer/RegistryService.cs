// Stand-in for the registry remote object of the server PC (RegistryRemoteObject): its values by section and name.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Lorvolin.Bus.Asx.Logic.RegistryRemoteObject;

namespace Lorvolin.Bus.Asx.Stubs.AsdbServer
{
    /// <summary>
    /// Values kept in memory by section and name; SaveRegistry writes a section to the registry file
    /// (&lt;Registry&gt;&lt;Value Section=".." Name=".." Value=".."/&gt;...), read again at the next start.
    /// </summary>
    public sealed class RegistryService : MarshalByRefObject, IRegistryRemoteObject
    {
        private readonly object _lock = new object();
        private readonly string _path;
        private readonly Dictionary<string, Dictionary<string, string>> _sections =
            new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);

        public RegistryService(string path)
        {
            _path = path;
            if (path != null && File.Exists(path))
            {
                foreach (XElement value in XDocument.Load(path).Root.Elements("Value"))
                {
                    Section((string)value.Attribute("Section"))[(string)value.Attribute("Name")] = (string)value.Attribute("Value") ?? string.Empty;
                }
            }
        }

        public int GetIntRegistry(string section, string name)
        {
            int value;
            return int.TryParse(GetStringRegistry(section, name), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : 0;
        }

        public void SetIntRegistry(string section, string name, int value)
        {
            lock (_lock)
            {
                Section(section)[name] = value.ToString(CultureInfo.InvariantCulture);
            }
        }

        public string GetStringRegistry(string section, string name)
        {
            lock (_lock)
            {
                string value;
                return Section(section).TryGetValue(name, out value) ? value : string.Empty;
            }
        }

        public void SaveRegistry(string section)
        {
            lock (_lock)
            {
                if (_path == null)
                {
                    return;
                }
                List<XElement> kept = File.Exists(_path)
                    ? XDocument.Load(_path).Root.Elements("Value").Where(v => !string.Equals((string)v.Attribute("Section"), section, StringComparison.OrdinalIgnoreCase)).ToList()
                    : new List<XElement>();
                kept.AddRange(Section(section).Select(pair => new XElement("Value",
                    new XAttribute("Section", section), new XAttribute("Name", pair.Key), new XAttribute("Value", pair.Value))));
                new XDocument(new XElement("Registry", kept)).Save(_path);
            }
        }

        /// <summary>A copy of the values of the section.</summary>
        public Dictionary<string, string> GetSection(string section)
        {
            lock (_lock)
            {
                return new Dictionary<string, string>(Section(section), StringComparer.OrdinalIgnoreCase);
            }
        }

        /// <summary>Replaces the values of the section with the given ones and writes it to the registry file.</summary>
        public void RestoreSection(string section, Dictionary<string, string> values)
        {
            lock (_lock)
            {
                _sections[section] = new Dictionary<string, string>(values, StringComparer.OrdinalIgnoreCase);
                SaveRegistry(section);
            }
        }

        /// <summary>Lives as long as the stand-in runs.</summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }

        private Dictionary<string, string> Section(string section)
        {
            Dictionary<string, string> values;
            if (!_sections.TryGetValue(section ?? string.Empty, out values))
            {
                values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                _sections[section ?? string.Empty] = values;
            }
            return values;
        }
    }
}
