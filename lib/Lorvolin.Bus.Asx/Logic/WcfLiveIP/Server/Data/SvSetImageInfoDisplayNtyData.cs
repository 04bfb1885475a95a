using System.Runtime.Serialization;

namespace Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server.Data
{
    /// <summary>
    /// Display of the image information.
    /// </summary>
    [DataContract]
    public class SvSetImageInfoDisplayNtyData
    {
        /// <summary>
        /// Display or hide.
        /// </summary>
        public enum ImageInfoDisplayType
        {
            DisplayAll,
            HiddenAll
        }

        /// <summary>Display or hide.</summary>
        [DataMember]
        public SvSetImageInfoDisplayNtyData.ImageInfoDisplayType type;

        /// <summary>Colour.</summary>
        [DataMember]
        public int displayColor;
    }
}
