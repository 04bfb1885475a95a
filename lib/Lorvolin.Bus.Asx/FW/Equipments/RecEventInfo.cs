using Lorvolin.Bus.Asx.FW.DateLib;

namespace Lorvolin.Bus.Asx.FW.Equipments
{
    /// <summary>
    /// An event a recorder recorded: when, on which camera, its kind and text, and the stream recorded with it.
    /// </summary>
    public class RecEventInfo
    {
        /// <summary>When the event happened, with the recorder's time zone.</summary>
        public AsDateTime Time { get; set; }

        /// <summary>Channel of the camera on the recorder.</summary>
        public int CameraCh { get; set; }

        /// <summary>Kind of event (MANUAL, SCHEDULE, EMERGENCY, SITE, VMD...).</summary>
        public string EventKind { get; set; }

        /// <summary>Text recorded with the event.</summary>
        public string Text { get; set; }

        /// <summary>Stream recorded with the event (1 or 2).</summary>
        public int Stream { get; set; }
    }
}
