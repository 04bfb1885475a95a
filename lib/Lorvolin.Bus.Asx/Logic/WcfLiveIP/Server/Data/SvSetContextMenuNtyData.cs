using System.Runtime.Serialization;

namespace Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server.Data
{
    /// <summary>
    /// Context menu switch.
    /// </summary>
    [DataContract]
    public class SvSetContextMenuNtyData
    {
        /// <summary>
        /// Context menu to use.
        /// </summary>
        public enum ContextMenuType
        {
            MainMenu,
            FullScreen,
            A30,
            ToSetting2B
        }
    }
}
