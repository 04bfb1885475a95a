// Stand-in for a POS terminal server: its catalog lists its registers (CAMn_PORT is the register's POS number).
using System.Collections.Generic;

namespace DeviceSimulator
{
    public class PosDevice : HttpDevice
    {
        public PosDevice(string model, int port, int registers)
            : base("pos", model, port)
        {
            Auth = AuthMode.None;
            Registers = registers;
        }

        /// <summary>Number of registers.</summary>
        public int Registers { get; private set; }

        protected override IEnumerable<KeyValuePair<string, string>> CatalogExtra()
        {
            yield return Pair("EQUIPMENT_TYPE", 6);
            yield return Pair("CAMERA_COUNT", Registers);
            for (int i = 1; i <= Registers; i++)
            {
                yield return Pair("CAM" + i + "_CH", i);
                yield return Pair("CAM" + i + "_TITLE", "Register " + i);
                yield return Pair("CAM" + i + "_PORT", i);
            }
        }
    }
}
