// Stand-in for the recorder property editor (PropEditor.exe) that the recording setup starts with
// "skip language destination key codeVersion settingsFile": unless skip is True, it lists the settings
// file's "key=value" lines, takes changed lines typed as "key=value" until an empty line, and writes
// the file back in its order (new keys at the end) for the program to read when the editor ends.
using System;
using System.IO;
using System.Linq;
using Lorvolin.Bus.Asx.Logic.DataModel.DeviceEditorDataModel;
using Lorvolin.Bus.Asx.Logic.DataModel.SettingDataModel;
using Lorvolin.Bus.Asx.Logic.Setting;

namespace PropEditor
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 6)
            {
                Console.Error.WriteLine("usage: PropEditor skip language destination key codeVersion settingsFile");
                return 1;
            }
            // the file path is the rest of the line (it may hold spaces)
            string path = string.Join(" ", args.Skip(5));
            if (!File.Exists(path))
            {
                Console.Error.WriteLine("no settings file: " + path);
                return 2;
            }
            if (string.Equals(args[0], bool.TrueString, StringComparison.OrdinalIgnoreCase))
            {
                return 0;
            }

            RecorderBinModel model = RecorderBinFile.Read(path);
            RecProperties settings = model.BinProperties;
            Console.WriteLine("Recorder settings {0} (language {1}, destination {2}, version {3}):", path, args[1], args[2], args[4]);
            foreach (string key in settings.Keys)
            {
                Console.WriteLine("  {0}={1}", key, settings[key]);
            }
            Console.WriteLine("Type key=value to change a setting, an empty line to save and close.");
            string typed;
            while (!string.IsNullOrEmpty(typed = Console.ReadLine()))
            {
                RecProperties change = RecProperties.Parse(typed);
                if (change.Keys.Count == 0)
                {
                    Console.WriteLine("  not key=value: " + typed);
                }
                foreach (string key in change.Keys)
                {
                    settings[key] = change[key];
                }
            }
            RecorderBinFile.Write(model);
            Console.WriteLine("Saved {0} settings.", settings.Keys.Count);
            return 0;
        }
    }
}
