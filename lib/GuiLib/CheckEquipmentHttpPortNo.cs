namespace Lorvolin.Bus.Asx.Gui.GuiLib
{
    /// <summary>Checks a port number (the HTTP port of a device): digits, 1 to 65535.</summary>
    public class CheckEquipmentHttpPortNo : CheckNumber
    {
        public CheckEquipmentHttpPortNo(string text, int minLength, int maxLength)
            : base(text, minLength, maxLength, 1, 65535)
        {
        }
    }
}
