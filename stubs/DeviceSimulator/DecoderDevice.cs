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
        }

        protected override IEnumerable<KeyValuePair<string, string>> CatalogExtra()
        {
            return OwnCamera(8);
        }
    }
}
