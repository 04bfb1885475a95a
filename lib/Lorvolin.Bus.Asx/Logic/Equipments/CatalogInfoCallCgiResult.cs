namespace Lorvolin.Bus.Asx.Logic.Equipments
{
    /// <summary>
    /// Result of asking a device for its catalog or capability information.
    /// </summary>
    public enum CatalogInfoCallCgiResult
    {
        /// <summary>The device answered with its information.</summary>
        OK = 0,
        /// <summary>Not asked yet, or the device gave no answer.</summary>
        Unknown = 1,
        /// <summary>To be judged from the device's answer.</summary>
        ByCgiJudge = 2,
        /// <summary>The device is not of the expected model.</summary>
        IncompatibleModel = 3,
        /// <summary>The request could not be made, or the device refused the user.</summary>
        INVALID_PARAMETER = 4,
        /// <summary>The device answered without usable information.</summary>
        INVALID_CAMERAINFORMATION = 5,
    }
}
