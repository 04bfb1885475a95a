using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Lorvolin.Bus.Asx.FW.CgiLib;

namespace Lorvolin.Bus.Asx.FW.Equipments
{
    /// <summary>
    /// The capability lists of the camera models, by display catalog name and version.
    /// Lists shipped with the program are read from the Capability folder beside it (one file a model and version,
    /// named &lt;catalog name&gt;_&lt;version&gt;.txt, holding item=value lines). Lists a camera gave while its
    /// registration is edited are added as temporary ones and dropped with <see cref="DeleteTemp"/>.
    /// </summary>
    public class CapabilityInfoManager
    {
        private static readonly CapabilityInfoManager _instance = new CapabilityInfoManager();

        private readonly object _lock = new object();
        private Dictionary<string, string> _registered;
        private readonly Dictionary<string, string> _temporary = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>The one manager.</summary>
        public static CapabilityInfoManager Instance
        {
            get { return _instance; }
        }

        /// <summary>Folder of the shipped lists.</summary>
        public string FolderPath { get; } = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Capability");

        /// <summary>Adds (or replaces) a temporary list of a model and version.</summary>
        /// <param name="dispCatalogName">Display catalog name of the model.</param>
        /// <param name="version">Version of the list.</param>
        /// <param name="data">The list as the camera answered it.</param>
        public void AddTemp(string dispCatalogName, string version, string data)
        {
            lock (this._lock)
            {
                this._temporary[Key(dispCatalogName, version)] = data ?? string.Empty;
            }
        }

        /// <summary>Deletes the list of a model and version, shipped or temporary.</summary>
        public void Delete(string dispCatalogName, string version)
        {
            lock (this._lock)
            {
                this.Registered.Remove(Key(dispCatalogName, version));
                this._temporary.Remove(Key(dispCatalogName, version));
            }
        }

        /// <summary>Drops every temporary list.</summary>
        public void DeleteTemp()
        {
            lock (this._lock)
            {
                this._temporary.Clear();
            }
        }

        /// <summary>Highest version of the lists held for a model; 0 when none is held.</summary>
        public float GetXmlVersion(string dispCatalogName)
        {
            lock (this._lock)
            {
                return this.Versions(dispCatalogName).DefaultIfEmpty(0f).Max();
            }
        }

        /// <summary>
        /// The capability items of a model: of the given version when held, otherwise of the highest version held;
        /// null when no list of the model is held. A temporary list goes before a shipped one.
        /// </summary>
        public IDictionary<string, string> GetCapability(string dispCatalogName, string version)
        {
            if (string.IsNullOrEmpty(dispCatalogName))
            {
                return null;
            }
            lock (this._lock)
            {
                string data = this.Find(Key(dispCatalogName, version));
                if (data == null)
                {
                    float highest = this.GetXmlVersion(dispCatalogName);
                    if (highest > 0)
                    {
                        data = this.Find(this.AllKeys().First(k => SplitName(k) == dispCatalogName.ToUpperInvariant() && SplitVersion(k) == highest));
                    }
                }
                return data == null ? null : new CgiAnswer(data).Values;
            }
        }

        private string Find(string key)
        {
            string data;
            if (this._temporary.TryGetValue(key, out data) || this.Registered.TryGetValue(key, out data))
            {
                return data;
            }
            return null;
        }

        private IEnumerable<string> AllKeys()
        {
            return this._temporary.Keys.Concat(this.Registered.Keys);
        }

        private IEnumerable<float> Versions(string dispCatalogName)
        {
            string name = (dispCatalogName ?? string.Empty).ToUpperInvariant();
            return this.AllKeys().Where(k => SplitName(k) == name).Select(SplitVersion);
        }

        /// <summary>The shipped lists, read once.</summary>
        private Dictionary<string, string> Registered
        {
            get
            {
                if (this._registered == null)
                {
                    this._registered = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                    if (Directory.Exists(this.FolderPath))
                    {
                        foreach (string file in Directory.GetFiles(this.FolderPath, "*_*.txt"))
                        {
                            string name = Path.GetFileNameWithoutExtension(file);
                            int separator = name.LastIndexOf('_');
                            this._registered[Key(name.Substring(0, separator), name.Substring(separator + 1))] = File.ReadAllText(file);
                        }
                    }
                }
                return this._registered;
            }
        }

        private static string Key(string dispCatalogName, string version)
        {
            return (dispCatalogName ?? string.Empty).ToUpperInvariant() + "\t" + (version ?? string.Empty);
        }

        private static string SplitName(string key)
        {
            return key.Substring(0, key.IndexOf('\t'));
        }

        private static float SplitVersion(string key)
        {
            float version;
            return float.TryParse(key.Substring(key.IndexOf('\t') + 1), NumberStyles.Float, CultureInfo.InvariantCulture, out version) ? version : 0f;
        }
    }
}
