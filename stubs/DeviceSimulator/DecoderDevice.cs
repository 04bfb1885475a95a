// Stand-in for a network decoder (an external device the program registers): its catalog lists the
// camera it decodes on its monitor output.
using System.Collections.Generic;

namespace DeviceSimulator
{
    public class DecoderDevice : HttpDevice
    {
        public DecoderDevice(string model, int port)
            : base("decoder", model, port)
        {
            Auth = AuthMode.Basic;
            SourceCamera = "WV-S1131";
        }

        /// <summary>Model of the camera the decoder shows.</summary>
        public string SourceCamera { get; set; }

        protected override IEnumerable<KeyValuePair<string, string>> CatalogExtra()
        {
            yield return Pair("EQUIPMENT_TYPE", 8);
            yield return Pair("CAMERA_COUNT", 1);
            yield return Pair("CAM1_CH", 1);
            yield return Pair("CAM1_TITLE", Name);
            yield return Pair("CAM1_MODEL", Model);
            yield return Pair("CAM1_DISP_MODEL", DispModel);
            yield return Pair("CAM1_PORT", Port);
            yield return Pair("CAM1_USER", User);
        }
    }
}
