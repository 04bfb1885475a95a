namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Dialogs
{
    /// <summary>
    /// A row of a reporting table (ReportId*.csv): its id, its name and the alarm type it belongs to (0: all).
    /// </summary>
    public class ReportTypeItem
    {
        /// <summary>Id written in the alarm logs.</summary>
        public int Id { get; set; }

        /// <summary>Name shown.</summary>
        public string Name { get; set; }

        /// <summary>Alarm type the item is offered for (0: every type).</summary>
        public int AlarmTypeId { get; set; }
    }
}
