using Lorvolin.Bus.Asx.FW.Equipments;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants
{
    /// <summary>
    /// Recorder models and firmware versions the device editor tells apart when it writes a
    /// recorder's settings.
    /// </summary>
    public static class DeviceEditorDefine
    {
        /// <summary>Model IDs of the recorders (DeviceSettingAssistant.GetRecorderModelIDForSetBin).</summary>
        public enum RecModelCode
        {
            ND222 = 20003,
            ND244 = 20000,
            ND325 = 20004,
            NX122 = (int)RecorderModelIDManager.RecorderModelID.WJNX100,
            NX224 = (int)RecorderModelIDManager.RecorderModelID.WJNX200,
            NX323 = (int)RecorderModelIDManager.RecorderModelID.WJNX300,
            NX484 = (int)RecorderModelIDManager.RecorderModelID.WJNX400,
        }

        /// <summary>Firmware versions, as the version times 100 (ND244_570 is 5.70, NX484_20x is 2.0x).</summary>
        public enum RecVersion
        {
            ND222_19x = 190,
            ND222_20x = 200,
            ND222_21x = 210,
            ND222_22x = 220,
            ND222_23x = 230,
            ND244_570 = 570,
            ND244_580 = 580,
            ND244_590 = 590,
            ND244_600 = 600,
            ND244_610 = 610,
            ND325_19x = 190,
            ND325_20x = 200,
            ND325_21x = 210,
            ND325_22x = 220,
            ND325_23x = 230,
            NX122_10x = 100,
            NX122_11x = 110,
            NX122_30x = 300,
            NX224_10x = 100,
            NX224_11x = 110,
            NX224_20x = 200,
            NX224_22x = 220,
            NX224_23x = 230,
            NX224_24x = 240,
            NX224_25x = 250,
            NX224_30x = 300,
            NX323_10x = 100,
            NX323_20x = 200,
            NX323_22x = 220,
            NX323_23x = 230,
            NX323_24x = 240,
            NX323_25x = 250,
            NX323_30x = 300,
            NX484_10x = 100,
            NX484_11x = 110,
            NX484_20x = 200,
            NX484_21x = 210,
            NX484_22x = 220,
            NX484_23x = 230,
            NX484_24x = 240,
            NX484_25x = 250,
            NX484_30x = 300,
            Ver200 = 200,
        }

        /// <summary>The version number of a firmware version (ND244_570 gives 5.7).</summary>
        public static double RecVersionToDouble(RecVersion version)
        {
            return (int)version / 100.0;
        }
    }
}
