using System;
using System.Drawing;
using System.Windows.Forms;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Parts.SearchParts
{
    /// <summary>
    /// Image area of the VMD search: shows the recorder image and the four VMD areas (white, blue, green, red) the user
    /// draws on it with the mouse.
    /// </summary>
    public class VmdImageControl : PictureBox, IVideoActiveX
    {
        /// <summary>Colours of the four areas.</summary>
        public static readonly Color[] AREA_COLORS = { Color.White, Color.Blue, Color.Green, Color.Red };

        private readonly Rectangle?[] _areas = new Rectangle?[4];
        private Point _dragStart;
        private bool _dragging;

        /// <summary>
        /// Creates the control.
        /// </summary>
        public VmdImageControl()
        {
            BackColor = Color.Black;
            SizeMode = PictureBoxSizeMode.StretchImage;
        }

        /// <summary>
        /// Area the next drawing sets (0-3).
        /// </summary>
        public int CurrentArea { get; set; }

        /// <summary>
        /// The area of a colour, or null when it is not set.
        /// </summary>
        public Rectangle? GetArea(int index)
        {
            return _areas[index];
        }

        /// <summary>
        /// Sets or clears the area of a colour.
        /// </summary>
        public void SetArea(int index, Rectangle? area)
        {
            _areas[index] = area;
            Invalidate();
        }

        /// <summary>
        /// Sets every area to the whole image.
        /// </summary>
        public void SetAllAreas()
        {
            for (int i = 0; i < _areas.Length; i++)
            {
                _areas[i] = new Rectangle(0, 0, Width, Height);
            }
            Invalidate();
        }

        /// <summary>
        /// Clears the image and the areas.
        /// </summary>
        public void ClearVideoImage()
        {
            Image = null;
            for (int i = 0; i < _areas.Length; i++)
            {
                _areas[i] = null;
            }
            Invalidate();
        }

        /// <summary>Starts drawing an area.</summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            _dragStart = e.Location;
            _dragging = true;
        }

        /// <summary>Ends drawing an area.</summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (_dragging)
            {
                _dragging = false;
                var area = Rectangle.FromLTRB(Math.Min(_dragStart.X, e.X), Math.Min(_dragStart.Y, e.Y), Math.Max(_dragStart.X, e.X), Math.Max(_dragStart.Y, e.Y));
                if (area.Width > 0 && area.Height > 0)
                {
                    SetArea(CurrentArea, area);
                }
            }
            base.OnMouseUp(e);
        }

        /// <summary>Draws the areas over the image.</summary>
        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
            for (int i = 0; i < _areas.Length; i++)
            {
                if (_areas[i] != null)
                {
                    using (var pen = new Pen(AREA_COLORS[i], 2))
                    {
                        pe.Graphics.DrawRectangle(pen, _areas[i].Value);
                    }
                }
            }
        }
    }
}
