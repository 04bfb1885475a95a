namespace Lorvolin.Bus.Asx.Gui.GuiLib
{
    /// <summary>Handles a FilterTextBox's request to filter.</summary>
    public delegate void FilterButtonClickEventHandler(object sender, FilterButtonClickEventArgs e);
}
