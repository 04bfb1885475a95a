using System.Collections.Generic;

namespace Lorvolin.Bus.Asx.FW.Common
{
    /// <summary>
    /// A list of resolutions with the one chosen by default.
    /// </summary>
    public class resolutionlist
    {
        /// <summary>ID of the default resolution.</summary>
        public int defaultid { get; set; }

        /// <summary>The resolutions.</summary>
        public List<resolution> resolution { get; set; } = new List<resolution>();
    }
}
