using Lorvolin.Bus.Asx.FW.Equipments;

namespace Lorvolin.Bus.Asx.FW.Common
{
    /// <summary>Recognizes the registered DVRs of the Sanyo kind, which have no browser or reset of their own.</summary>
    public class SanyoDvrManager
    {
        /// <summary>Icon kind the program knows Sanyo DVR models by.</summary>
        public const string SANYO_DVR_ICON_TYPE = "SANYODVR";

        private static readonly SanyoDvrManager _instance = new SanyoDvrManager();

        private SanyoDvrManager()
        {
        }

        public static SanyoDvrManager Instance
        {
            get { return _instance; }
        }

        /// <summary>Whether the registered equipment with this ID is a Sanyo DVR.</summary>
        public bool SearchId(int equipmentId)
        {
            return EquipmentManager.Instance.GetInfo(equipmentId, "IconType") == SANYO_DVR_ICON_TYPE;
        }
    }
}
