namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Controllers
{
    /// <summary>
    /// The window a live monitor control belongs to.
    /// </summary>
    public enum LiveWindowType
    {
        /// <summary>The main window.</summary>
        Master = 0,
    }
}
