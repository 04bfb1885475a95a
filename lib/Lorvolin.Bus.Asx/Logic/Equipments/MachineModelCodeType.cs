namespace Lorvolin.Bus.Asx.Logic.Equipments
{
    /// <summary>
    /// Model codes that recorders report.
    /// </summary>
    public enum MachineModelCodeType
    {
        VR50 = 50,
        VR50B = 51,
    }
}
