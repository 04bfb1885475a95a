// Stand-in for the database service of the server PC: a row of its fisheye channel table.
using System;
using System.Collections.Generic;

namespace Lorvolin.Bus.Asx.Stubs.AsdbServer
{
    /// <summary>A channel camera of a fisheye camera.</summary>
    [Serializable]
    public sealed class FishEyeChannel
    {
        public int CameraId { get; set; }
    }
}
