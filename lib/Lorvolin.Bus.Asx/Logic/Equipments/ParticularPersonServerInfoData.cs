using System;

namespace Lorvolin.Bus.Asx.Logic.Equipments
{
    /// <summary>
    /// The particular-person function of a face-matching server: how its cameras are assigned to channels.
    /// As a number it is its channel assignment (0: the function is not in use).
    /// </summary>
    [Serializable]
    public class ParticularPersonServerInfoData
    {
        /// <summary>How cameras are assigned to channels.</summary>
        public ChannelAssignment ChannelAssignment { get; set; }

        /// <summary>The channel assignment as a number.</summary>
        public static implicit operator int(ParticularPersonServerInfoData info)
        {
            return info == null ? (int)ChannelAssignment.Null : (int)info.ChannelAssignment;
        }
    }
}
