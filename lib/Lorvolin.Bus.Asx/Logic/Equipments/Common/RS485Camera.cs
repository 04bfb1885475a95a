using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Lorvolin.Bus.Asx.Logic.Equipments.Common
{
    /// <summary>
    /// The camera models whose pan/tilt may be driven over RS485; such a camera is registered with "(RS485)"
    /// after its catalog name when the function is chosen on it.
    /// </summary>
    public class RS485Camera
    {
        private static readonly RS485Camera _instance = new RS485Camera();

        private static readonly string[] MODELS = { "WV-SW395", "WV-SC385", "WV-SW598", "WV-SC588", "WV-SW396", "WV-SC386" };

        private readonly List<string> _cameras = new List<string>();

        /// <summary>The one table.</summary>
        public static RS485Camera Instance
        {
            get { return _instance; }
        }

        /// <summary>Fills the table.</summary>
        public void Load()
        {
            lock (this._cameras)
            {
                this._cameras.Clear();
                this._cameras.AddRange(MODELS);
            }
        }

        /// <summary>Catalog names of the RS485 camera models.</summary>
        public ReadOnlyCollection<string> RS485CameraCollection()
        {
            lock (this._cameras)
            {
                return new List<string>(this._cameras).AsReadOnly();
            }
        }
    }
}
