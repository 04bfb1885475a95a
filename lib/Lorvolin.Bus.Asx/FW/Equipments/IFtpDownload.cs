using System.Collections.ObjectModel;
using Lorvolin.Bus.Asx.FW.DateLib;

namespace Lorvolin.Bus.Asx.FW.Equipments
{
    /// <summary>
    /// Download from a recorder: the recordings of cameras between two times, and whether they would overwrite
    /// files of the folder they are saved into.
    /// </summary>
    public interface IFtpDownload
    {
        /// <summary>Names of the recording files of cameras between two times (none when the recorder has none).</summary>
        /// <param name="cameraCh">Channels of the cameras on the recorder.</param>
        /// <param name="from">Start of the period.</param>
        /// <param name="to">End of the period.</param>
        /// <param name="audio">Whether the files carry the audio.</param>
        /// <param name="extension">File format.</param>
        Collection<string> GetDownloadFileNames(int[] cameraCh, AsDateTime from, AsDateTime to, bool audio, EXTENSION extension);

        /// <summary>Whether files would overwrite files of a folder.</summary>
        /// <param name="files">Names of the files to save.</param>
        /// <param name="folder">Folder they are saved into.</param>
        /// <param name="add">Whether the files are added to an earlier download in the folder.</param>
        /// <returns>0: none exists; 1: one or more exist; -1: the folder or a name cannot be used.</returns>
        int CheckFileNameINFolder(Collection<string> files, string folder, bool add);
    }
}
