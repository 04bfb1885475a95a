namespace Lorvolin.Bus.Asx.Logic.Equipments
{
    /// <summary>
    /// Stream mode of a four-stream camera.
    /// </summary>
    public enum FourStreamMode
    {
        FourStreamMode_Normal = 0,
        FourStreamMode_LIve = 1,
    }
}
