using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems.ItemContents.Sepalators
{
    /// <summary>
    /// A thin bar between two panels; clicking it opens or closes the panel beside it, and its arrow shows which way it will go.
    /// </summary>
    public class Sepalator : Border
    {
        /// <summary>Arrow direction of an open vertical bar.</summary>
        public const string ARROW_LEFT = "◀";

        /// <summary>Arrow direction of a closed vertical bar.</summary>
        public const string ARROW_RIGHT = "▶";

        /// <summary>Arrow direction of an open horizontal bar.</summary>
        public const string ARROW_DOWN = "▼";

        /// <summary>Arrow direction of a closed horizontal bar.</summary>
        public const string ARROW_UP = "▲";

        private readonly TextBlock _arrow = new TextBlock
        {
            HorizontalAlignment = HorizontalAlignment.Center,
            VerticalAlignment = VerticalAlignment.Center,
            FontSize = 8,
        };

        /// <summary>
        /// Creates the bar.
        /// </summary>
        public Sepalator()
        {
            Background = Brushes.DimGray;
            Cursor = Cursors.Hand;
            Child = _arrow;
            ChangeAllow(true);
        }

        /// <summary>
        /// True when the bar lies horizontally (between a panel above and one below).
        /// </summary>
        public bool IsHorizontal { get; set; }

        /// <summary>
        /// Shows the arrow for the state of the panel: an open panel points to closing it.
        /// </summary>
        /// <param name="isOpen">True when the panel is open.</param>
        public void ChangeAllow(bool isOpen)
        {
            if (IsHorizontal)
            {
                _arrow.Text = isOpen ? ARROW_DOWN : ARROW_UP;
            }
            else
            {
                _arrow.Text = isOpen ? ARROW_LEFT : ARROW_RIGHT;
            }
        }
    }
}
