/*
 * Defines the serializable user operation levels LV0 to LV10, numbered 0 to 10 in declaration
 * order.
 */
using System;

namespace Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel
{
    /// <summary>The operation level of a user.</summary>
    [Serializable]
    public enum Level
    {
        /// <summary>
        /// Members have no explicit values, so inserting or reordering one renumbers every later
        /// level.
        /// </summary>
        LV0,
        LV1,
        LV2,
        LV3,
        LV4,
        LV5,
        LV6,
        LV7,
        LV8,
        LV9,
        LV10,
    }
}
