// Stand-in for the recorder property editor (PropEditor.exe) that the recording setup starts with
// "skip language destination key codeVersion settingsFile": unless skip is True, it lists the settings
// file's "key=value" lines, takes changed lines typed as "key=value" until an empty line, and writes
// the file back in its order (new keys at the end) for the program to read when the editor ends.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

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

            var keys = new List<string>();
            var values = new Dictionary<string, string>(StringComparer.Ordinal);
            foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
            {
                Set(keys, values, line);
            }
            Console.WriteLine("Recorder settings {0} (language {1}, destination {2}, version {3}):", path, args[1], args[2], args[4]);
            foreach (string key in keys)
            {
                Console.WriteLine("  {0}={1}", key, values[key]);
            }
            Console.WriteLine("Type key=value to change a setting, an empty line to save and close.");
            string typed;
            while (!string.IsNullOrEmpty(typed = Console.ReadLine()))
            {
                if (!Set(keys, values, typed))
                {
                    Console.WriteLine("  not key=value: " + typed);
                }
            }
            File.WriteAllText(path, string.Concat(keys.Select(k => k + "=" + values[k] + "\r\n")), new UTF8Encoding(false));
            Console.WriteLine("Saved {0} settings.", keys.Count);
            return 0;
        }

        /// <summary>Takes a "key=value" line; false when it is none.</summary>
        private static bool Set(List<string> keys, Dictionary<string, string> values, string line)
        {
            int separator = line.IndexOf('=');
            string key = separator > 0 ? line.Substring(0, separator).Trim() : string.Empty;
            if (key.Length == 0 || key[0] == '#')
            {
                return false;
            }
            if (!values.ContainsKey(key))
            {
                keys.Add(key);
            }
            values[key] = line.Substring(separator + 1).Trim();
            return true;
        }
    }
}
