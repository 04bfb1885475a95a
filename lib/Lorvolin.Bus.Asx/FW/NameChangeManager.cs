using System;
using System.Collections.Generic;

namespace Lorvolin.Bus.Asx.FW
{
    /// <summary>
    /// Models that were renamed after they went on sale: the name the program shows for a model's display catalog name.
    /// </summary>
    public class NameChangeManager
    {
        private static readonly NameChangeManager _instance = new NameChangeManager();

        private readonly Dictionary<string, string> _renamed = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "ASF900", "WV-ASF900" },
            { "ASF950", "WV-ASF950" },
            { "POS-100", "WV-POS100" },
        };

        /// <summary>The one manager.</summary>
        public static NameChangeManager Instance
        {
            get { return _instance; }
        }

        /// <summary>The name a model goes by now (the name given when it was not renamed).</summary>
        public string GetAfterName(string dispCatalogName)
        {
            string name;
            return dispCatalogName != null && this._renamed.TryGetValue(dispCatalogName, out name) ? name : dispCatalogName;
        }
    }
}
