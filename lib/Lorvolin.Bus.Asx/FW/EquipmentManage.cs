namespace Lorvolin.Bus.Asx.FW
{
    /// <summary>
    /// Equipment values as the older setting screens name them; each stands for the same number as its
    /// counterpart in Logic.Equipments.
    /// </summary>
    public static class EquipmentManage
    {
        /// <summary>Compression of a camera stream.</summary>
        public enum CompressType
        {
            H264 = (int)Lorvolin.Bus.Asx.Logic.Equipments.CompressType.H264,
        }

        /// <summary>JPEG resolution.</summary>
        public enum ResolutionType
        {
            Full = (int)Lorvolin.Bus.Asx.Logic.Equipments.Common.ResolutionType.Full,
        }
    }
}
