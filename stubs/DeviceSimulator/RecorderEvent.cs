// Stand-in for an event a recorder keeps: when, on which camera, its kind and text, the stream recorded,
// and for a motion detection its area and level.
using System;

namespace DeviceSimulator
{
    /// <summary>An event a recorder keeps.</summary>
    public class RecorderEvent
    {
        public RecorderEvent(DateTime time, int channel, string kind, string text, int stream, int area, int level)
        {
            Time = time;
            Channel = channel;
            Kind = kind;
            Text = text;
            Stream = stream;
            Area = area;
            Level = level;
        }

        public DateTime Time { get; private set; }
        public int Channel { get; private set; }
        public string Kind { get; private set; }
        public string Text { get; private set; }
        public int Stream { get; private set; }
        public int Area { get; private set; }
        public int Level { get; private set; }
    }
}
