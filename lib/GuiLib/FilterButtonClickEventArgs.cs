using System;

namespace Lorvolin.Bus.Asx.Gui.GuiLib
{
    /// <summary>What a FilterTextBox hands its listeners when the user asks to filter.</summary>
    public class FilterButtonClickEventArgs : EventArgs
    {
        public FilterButtonClickEventArgs(string inputString)
        {
            InputString = inputString;
        }

        /// <summary>The text to filter by (empty: show everything).</summary>
        public string InputString { get; }
    }
}
