using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Lorvolin.Bus.Asx.FW.Equipments
{
    /// <summary>
    /// Checks the folder files are downloaded into.
    /// </summary>
    internal static class DownloadFolder
    {
        /// <summary>
        /// 0: no file of the list is in the folder; 1: one or more are; -1: the folder does not exist or a name is empty.
        /// A name that is not a file name (an SD recording named by its time) is in no folder.
        /// </summary>
        public static int Check(IEnumerable<string> files, string folder)
        {
            if (string.IsNullOrEmpty(folder) || !Directory.Exists(folder))
            {
                return -1;
            }
            char[] invalid = Path.GetInvalidFileNameChars();
            var names = (files ?? Enumerable.Empty<string>()).ToList();
            if (names.Any(string.IsNullOrEmpty))
            {
                return -1;
            }
            return names.Any(n => n.IndexOfAny(invalid) < 0 && File.Exists(Path.Combine(folder, n))) ? 1 : 0;
        }
    }
}
