using System.Windows.Markup;

namespace Lorvolin.Bus.Asx.Gui.GuiLib
{
    /// <summary>Texts of the user interface for the language of an element (FrameworkElement.Language).</summary>
    public static class LanguageExtensions
    {
        /// <summary>
        /// A resource text as the element shows it. The program's resource texts are read in the language of
        /// the user interface already, so the text is given back as it is; a missing text gives an empty one.
        /// </summary>
        public static string Get(this XmlLanguage language, string text)
        {
            return text ?? string.Empty;
        }
    }
}
