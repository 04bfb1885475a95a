/*
 * Lists the four aspect ratios an image can have, numbered 0 to 3, each also reachable under a
 * RATIO_ name.
 */
using System;

namespace Lorvolin.Bus.Asx.Logic.DataModel.DeviceEditorDataModel
{
    /// <summary>The aspect ratio of an image.</summary>
    [Serializable]
    public enum RatioType
    {
        FourToThree = 0,
        SixteenToNine = 1,
        NineToSixteen = 2,
        OneToOne = 3,
        /// <summary>
        /// These names add no new values, so RATIO_4x3 and FourToThree compare equal, and so do the
        /// other pairs.
        /// </summary>
        RATIO_4x3 = FourToThree,
        RATIO_16x9 = SixteenToNine,
        RATIO_9x16 = NineToSixteen,
        RATIO_1x1 = OneToOne,
    }
}
