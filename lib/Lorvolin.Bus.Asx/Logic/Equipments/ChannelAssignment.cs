namespace Lorvolin.Bus.Asx.Logic.Equipments
{
    /// <summary>
    /// How the face-matching server assigns cameras to its channels.
    /// </summary>
    public enum ChannelAssignment
    {
        /// <summary>Not assigned.</summary>
        Null = 0,
    }
}
