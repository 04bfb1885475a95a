using System;

namespace Lorvolin.Bus.Asx.FW.CgiLib
{
    /// <summary>
    /// Result code of a framework call: 0 is success. It stands for the whole numbers the database calls answer
    /// (compared with <see cref="OK"/>) and is the result of the device detection and IP setting calls.
    /// </summary>
    [Serializable]
    public struct ErrorCode : IEquatable<ErrorCode>
    {
        /// <summary>The call succeeded.</summary>
        public static readonly ErrorCode OK = new ErrorCode(0);

        /// <summary>The call succeeded.</summary>
        public static readonly ErrorCode Success = OK;

        /// <summary>The call failed for a reason not told apart.</summary>
        public static readonly ErrorCode Unknown = new ErrorCode(-1);

        private readonly int _value;

        private ErrorCode(int value)
        {
            this._value = value;
        }

        /// <summary>The code as a number.</summary>
        public static implicit operator int(ErrorCode code)
        {
            return code._value;
        }

        /// <summary>A number as a code.</summary>
        public static implicit operator ErrorCode(int value)
        {
            return new ErrorCode(value);
        }

        public static bool operator ==(ErrorCode a, ErrorCode b)
        {
            return a._value == b._value;
        }

        public static bool operator !=(ErrorCode a, ErrorCode b)
        {
            return a._value != b._value;
        }

        public bool Equals(ErrorCode other)
        {
            return this._value == other._value;
        }

        public override bool Equals(object obj)
        {
            return obj is ErrorCode && this.Equals((ErrorCode)obj);
        }

        public override int GetHashCode()
        {
            return this._value;
        }

        public override string ToString()
        {
            return this._value.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
