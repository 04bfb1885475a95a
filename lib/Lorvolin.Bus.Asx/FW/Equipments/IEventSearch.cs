using System.Collections.ObjectModel;
using Lorvolin.Bus.Asx.FW.DateLib;

namespace Lorvolin.Bus.Asx.FW.Equipments
{
    /// <summary>
    /// Search of the events a recorder recorded.
    /// </summary>
    public interface IEventSearch
    {
        /// <summary>Events of cameras between two times.</summary>
        /// <param name="cameraCh">Channels of the cameras.</param>
        /// <param name="from">Start of the period.</param>
        /// <param name="to">End of the period.</param>
        /// <param name="eventKinds">Kinds searched for (none: every kind).</param>
        /// <param name="text">Text the events carry (empty: any).</param>
        /// <exception cref="System.InvalidOperationException">the recorder gave no answer or refused the search</exception>
        Collection<RecEventInfo> SearchEvents(int[] cameraCh, AsDateTime from, AsDateTime to, string[] eventKinds, string text);

        /// <summary>Motion detections of a camera between two times.</summary>
        /// <param name="cameraCh">Channel of the camera.</param>
        /// <param name="from">Start of the period.</param>
        /// <param name="to">End of the period.</param>
        /// <param name="sensitivity">Sensitivity of each of the four detection areas (0: area off, 1 to 10).</param>
        /// <param name="maskInterval">Seconds after a detection within which the next ones are left out.</param>
        /// <exception cref="System.InvalidOperationException">the recorder gave no answer or refused the search</exception>
        Collection<RecEventInfo> SearchVmd(int cameraCh, AsDateTime from, AsDateTime to, int[] sensitivity, int maskInterval);
    }
}
