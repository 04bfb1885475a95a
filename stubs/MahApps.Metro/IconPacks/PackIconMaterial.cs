// Stand-in for MahApps.Metro.IconPacks' PackIconMaterial: shows the icon's kind as a glyph.
using System.Windows;
using System.Windows.Controls;

namespace MahApps.Metro.IconPacks
{
    public enum PackIconMaterialKind
    {
        None = 0,
        Delete = 1,
        FolderPlus = 2,
        Plus = 3,
        SortAscending = 117,
        SortDescending = 162,
    }

    public class PackIconMaterial : ContentControl
    {
        public static readonly DependencyProperty KindProperty =
            DependencyProperty.Register(nameof(Kind), typeof(PackIconMaterialKind), typeof(PackIconMaterial),
                new PropertyMetadata(PackIconMaterialKind.None, (d, e) => ((PackIconMaterial)d).Content = Glyph((PackIconMaterialKind)e.NewValue)));

        public PackIconMaterialKind Kind
        {
            get { return (PackIconMaterialKind)GetValue(KindProperty); }
            set { SetValue(KindProperty, value); }
        }

        /// <summary>
        /// Gives a text glyph as Content, whereas MahApps.Metro draws each kind's vector path;
        /// kinds without a case here show nothing.
        /// </summary>
        private static string Glyph(PackIconMaterialKind kind)
        {
            switch (kind)
            {
                case PackIconMaterialKind.Delete: return "\u2716";
                case PackIconMaterialKind.FolderPlus: return "\U0001F4C1+";
                case PackIconMaterialKind.Plus: return "+";
                case PackIconMaterialKind.SortAscending: return "\u25B2";
                case PackIconMaterialKind.SortDescending: return "\u25BC";
                default: return string.Empty;
            }
        }
    }
}
