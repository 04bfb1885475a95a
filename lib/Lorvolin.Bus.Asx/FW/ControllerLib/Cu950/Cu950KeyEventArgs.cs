using System;

namespace Lorvolin.Bus.Asx.FW.ControllerLib.Cu950
{
    /// <summary>
    /// A key of the CU950 system controller was pressed: its function and the number keyed with it
    /// (camera, group, sequence or preset number).
    /// </summary>
    public class Cu950KeyEventArgs : EventArgs
    {
        /// <summary>Creates the event data.</summary>
        /// <param name="code">Function of the key.</param>
        /// <param name="number">Number keyed with it.</param>
        public Cu950KeyEventArgs(Cu950Function code, int number)
        {
            this.Code = code;
            this.Number = number;
        }

        /// <summary>Function of the key.</summary>
        public Cu950Function Code { get; private set; }

        /// <summary>Number keyed with it.</summary>
        public int Number { get; private set; }
    }
}
