using System;
using System.Collections.Concurrent;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Lorvolin.Bus.Asx.Logic.Equipments;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants
{
    /// <summary>
    /// The program's shared resources: the styles and brushes of the application resources, the font sizes
    /// of the trees, and the icons of the tree nodes, drawn once and kept.
    /// </summary>
    public static class ResourceAssistant
    {
        private const int ICON_SIZE = 16;
        private const double SMALL_FONT_SIZE = 12;
        private const double MIDDLE_FONT_SIZE = 14;

        private static readonly ConcurrentDictionary<string, Brush> _icons = new ConcurrentDictionary<string, Brush>();

        /// <summary>A resource of the application (style, brush, logo...); null when there is none of that name.</summary>
        public static object GetResources(string key)
        {
            return Application.Current != null ? Application.Current.TryFindResource(key) : null;
        }

        /// <summary>Font size of the tree nodes of lesser importance.</summary>
        public static double GetSmallFontSize()
        {
            return SMALL_FONT_SIZE;
        }

        /// <summary>Font size of the main trees.</summary>
        public static double GetMiddleFontSize()
        {
            return MIDDLE_FONT_SIZE;
        }

        /// <summary>Icon of a camera of the given pan-tilt type (fixed, dome, PTZ...).</summary>
        public static Brush GetCameraIcon(int panTiltType)
        {
            return Icon("camera" + panTiltType, false, dc => DrawCamera(dc, panTiltType, Brushes.SteelBlue));
        }

        /// <summary>Icon of a selected camera of the given pan-tilt type.</summary>
        public static Brush GetCameraSelectedIcon(int panTiltType)
        {
            return Icon("camera" + panTiltType, true, dc => DrawCamera(dc, panTiltType, Brushes.White));
        }

        /// <summary>Icon of an equipment in the given fail-over state.</summary>
        public static Brush GetEquipmentIcon(int equipmentId, FailOverStatus status)
        {
            return Icon("equipment" + status, false, dc => DrawEquipment(dc, StatusBrush(status)));
        }

        /// <summary>Icon of an equipment of the given model in the given fail-over state.</summary>
        public static Brush GetEquipmentIcon(string catalogName, FailOverStatus status, int equipmentId)
        {
            return Icon("equipment" + status, false, dc => DrawEquipment(dc, StatusBrush(status)));
        }

        /// <summary>Icon of a selected equipment in the given fail-over state.</summary>
        public static Brush GetEquipmentSelectedIcon(int equipmentId, FailOverStatus status)
        {
            return Icon("equipment" + status, true, dc => DrawEquipment(dc, StatusBrush(status)));
        }

        /// <summary>Icon of a folder of a tree.</summary>
        public static Brush GetFolderIcon(FolderStatus status)
        {
            bool open = status == FolderStatus.OpenExpanded || status == FolderStatus.OpenSelectedExpanded;
            bool selected = status == FolderStatus.CloseSelected || status == FolderStatus.OpenSelectedExpanded;
            return Icon("folder" + (open ? "open" : "close"), selected, dc =>
            {
                dc.DrawRectangle(Brushes.Goldenrod, null, new Rect(1, 3, 6, 3));
                dc.DrawRectangle(open ? Brushes.Khaki : Brushes.Goldenrod, new Pen(Brushes.DarkGoldenrod, 1), new Rect(1, 5, 14, 9));
            });
        }

        /// <summary>Icon of a camera group split into the given number of screens.</summary>
        public static Brush GetGroupIcon(int screenCount)
        {
            int columns = Math.Max(1, (int)Math.Ceiling(Math.Sqrt(Math.Max(1, screenCount))));
            return Icon("group" + columns, false, dc =>
            {
                double cell = 14.0 / columns;
                var pen = new Pen(Brushes.DimGray, 1);
                for (int x = 0; x < columns; x++)
                {
                    for (int y = 0; y < columns; y++)
                    {
                        dc.DrawRectangle(Brushes.LightSteelBlue, pen, new Rect(1 + x * cell, 1 + y * cell, cell, cell));
                    }
                }
            });
        }

        /// <summary>Icon of a map.</summary>
        public static Brush GetMapIcon()
        {
            return Icon("map", false, DrawMap);
        }

        /// <summary>Icon of a selected map.</summary>
        public static Brush GetMapSelectedIcon()
        {
            return Icon("map", true, DrawMap);
        }

        /// <summary>The icon drawn once, as a frozen brush (the trees fill a 16 x 16 rectangle with it).</summary>
        private static Brush Icon(string key, bool selected, Action<DrawingContext> draw)
        {
            return _icons.GetOrAdd(key + (selected ? ":selected" : string.Empty), k =>
            {
                var visual = new DrawingVisual();
                using (DrawingContext dc = visual.RenderOpen())
                {
                    if (selected)
                    {
                        dc.DrawRectangle(Brushes.RoyalBlue, null, new Rect(0, 0, ICON_SIZE, ICON_SIZE));
                    }
                    draw(dc);
                }
                var bitmap = new RenderTargetBitmap(ICON_SIZE, ICON_SIZE, 96, 96, PixelFormats.Pbgra32);
                bitmap.Render(visual);
                bitmap.Freeze();
                var brush = new ImageBrush(bitmap) { Stretch = Stretch.Uniform };
                brush.Freeze();
                return brush;
            });
        }

        private static void DrawCamera(DrawingContext dc, int panTiltType, Brush fill)
        {
            var pen = new Pen(Brushes.Black, 1);
            if (panTiltType == 0)
            {
                // a fixed camera: body and lens
                dc.DrawRectangle(fill, pen, new Rect(2, 5, 9, 6));
                dc.DrawGeometry(fill, pen, new PathGeometry(new[] { new PathFigure(new Point(11, 8), new PathSegment[] { new LineSegment(new Point(15, 5), true), new LineSegment(new Point(15, 11), true) }, true) }));
            }
            else
            {
                // a moving or dome camera: a dome and its lens
                dc.DrawEllipse(fill, pen, new Point(8, 8), 6, 6);
                dc.DrawEllipse(Brushes.Black, null, new Point(8, 9), 2, 2);
            }
        }

        private static void DrawEquipment(DrawingContext dc, Brush state)
        {
            dc.DrawRectangle(Brushes.Gainsboro, new Pen(Brushes.DimGray, 1), new Rect(1, 4, 14, 8));
            dc.DrawEllipse(state, null, new Point(12, 8), 2, 2);
            dc.DrawLine(new Pen(Brushes.DimGray, 1), new Point(3, 8), new Point(8, 8));
        }

        private static void DrawMap(DrawingContext dc)
        {
            dc.DrawRectangle(Brushes.PaleGreen, new Pen(Brushes.SeaGreen, 1), new Rect(1, 2, 14, 12));
            dc.DrawLine(new Pen(Brushes.SeaGreen, 1), new Point(6, 2), new Point(6, 14));
            dc.DrawLine(new Pen(Brushes.SeaGreen, 1), new Point(11, 2), new Point(11, 14));
        }

        private static Brush StatusBrush(FailOverStatus status)
        {
            switch (status)
            {
                case FailOverStatus.FailOver:
                    return Brushes.Orange;
                case FailOverStatus.FailBack:
                    return Brushes.DeepSkyBlue;
                case FailOverStatus.NowChanging:
                    return Brushes.Yellow;
                case FailOverStatus.Error:
                    return Brushes.Red;
                default:
                    return Brushes.LimeGreen;
            }
        }
    }
}
