using System.Collections.Generic;

namespace Lorvolin.Bus.Asx.Logic.Equipments.Common
{
    /// <summary>
    /// A camera's capability list: the result of asking for it, the text as the camera answered it,
    /// and its items read into a table.
    /// </summary>
    public class CapabilityInfoItem
    {
        /// <summary>Creates the list.</summary>
        public CapabilityInfoItem(CapabilityCgiResult result, string data, IDictionary<string, string> convertedData)
        {
            this.Result = result;
            this.Data = data ?? string.Empty;
            this.ConvertedData = convertedData ?? new Dictionary<string, string>();
        }

        /// <summary>Result of the request.</summary>
        public CapabilityCgiResult Result { get; private set; }

        /// <summary>The capability list as the camera answered it (key=value lines).</summary>
        public string Data { get; private set; }

        /// <summary>The capability items and their values.</summary>
        public IDictionary<string, string> ConvertedData { get; private set; }
    }
}
