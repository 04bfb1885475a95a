using System.Collections.Generic;

namespace Lorvolin.Bus.Asx.FW.Common
{
    /// <summary>
    /// The list of all picture qualities.
    /// </summary>
    public class qualitylist
    {
        /// <summary>The qualities.</summary>
        public List<quality> quality { get; set; } = new List<quality>();
    }
}
