using System.Collections.ObjectModel;

namespace Lorvolin.Bus.Asx.FW.Equipments
{
    /// <summary>
    /// Download from a camera's SD memory card.
    /// </summary>
    public interface ICameraFtpDownload
    {
        /// <summary>Session ID the camera gave for the downloads of the SD memory card.</summary>
        string Uid { get; }

        /// <summary>Whether files would overwrite files of a folder.</summary>
        /// <returns>0: none exists; 1: one or more exist; -1: the folder or a name cannot be used.</returns>
        int CheckFileNameINFolder(Collection<string> files, string folder);

        /// <summary>Lists the recordings of the SD memory card between two times.</summary>
        /// <param name="from">Start, written yyyyMMddHHmmss.</param>
        /// <param name="to">End, written yyyyMMddHHmmss.</param>
        /// <param name="stream2">Whether the recordings of stream 2 are listed (otherwise stream 1).</param>
        /// <param name="list">Receives the recordings, or the error.</param>
        /// <returns>false when the camera gave no list.</returns>
        bool getMp4List(string from, string to, bool stream2, ref GetMp4ListInfoCommon list);
    }
}
