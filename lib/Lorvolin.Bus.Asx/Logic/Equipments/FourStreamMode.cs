namespace Lorvolin.Bus.Asx.Logic.Equipments
{
    /// <summary>
    /// Stream mode of a four-stream camera, as its image mode (AdvancedSettingViewModel.FourStreamMode)
    /// holds it: 1 one picture, 9 four streams (the camera's "4stream" or "crop" image mode).
    /// </summary>
    public enum FourStreamMode
    {
        FourStreamMode_Normal = 1,
        FourStreamMode_LIve = 9,
    }
}
