namespace Lorvolin.Bus.Asx.FW.HttpCommandLib
{
    /// <summary>
    /// The alarm dialog an HTTP command asks the program to show.
    /// </summary>
    public class AlarmControlDataModel
    {
        /// <summary>Title of the dialog.</summary>
        public string Title { get; set; }

        /// <summary>Message of the dialog.</summary>
        public string Message { get; set; }

        /// <summary>Date and time shown with the message, as the sender wrote it.</summary>
        public string Date { get; set; }

        /// <summary>Message under the main one.</summary>
        public string BottomMessage { get; set; }

        /// <summary>Whether the alarm sound plays.</summary>
        public bool Sound { get; set; }
    }
}
