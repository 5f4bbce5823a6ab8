// Stand-in for Xamarin.Essentials (not served by any registry here): Preferences, kept in a file under the user's application-data folder.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Xamarin.Essentials
{
    public static class Preferences
    {
        static readonly object gate = new object();

        /// <summary>
        /// Keeps all keys in one tab-separated text file under the application-data folder, read
        /// whole on every Get and rewritten on every Set. On Android, Xamarin.Essentials keeps them
        /// in SharedPreferences instead.
        /// </summary>
        static string FilePath => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.DoNotVerify), AppInfo.PackageName, "preferences.txt");

        public static string Get(string key, string defaultValue) => Read(key) ?? defaultValue;

        public static bool Get(string key, bool defaultValue) => bool.TryParse(Read(key), out var v) ? v : defaultValue;

        public static int Get(string key, int defaultValue) => int.TryParse(Read(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out var v) ? v : defaultValue;

        public static void Set(string key, string value) => Write(key, value);

        public static void Set(string key, bool value) => Write(key, value.ToString());

        public static void Set(string key, int value) => Write(key, value.ToString(CultureInfo.InvariantCulture));

        static Dictionary<string, string> Load()
        {
            var d = new Dictionary<string, string>();
            var path = FilePath;
            if (File.Exists(path))
                foreach (var line in File.ReadAllLines(path))
                {
                    var i = line.IndexOf('\t');
                    if (i > 0)
                        d[line.Substring(0, i)] = Unescape(line.Substring(i + 1));
                }
            return d;
        }

        static string Read(string key)
        {
            lock (gate)
                return Load().TryGetValue(key, out var v) ? v : null;
        }

        static void Write(string key, string value)
        {
            lock (gate)
            {
                var d = Load();
                if (value == null)
                    d.Remove(key);
                else
                    d[key] = value;
                var path = FilePath;
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.WriteAllLines(path, d.Select(p => p.Key + "\t" + Escape(p.Value)));
            }
        }

        static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\r", "\\r").Replace("\n", "\\n");

        static string Unescape(string s)
        {
            var sb = new System.Text.StringBuilder();
            for (var i = 0; i < s.Length; i++)
            {
                var c = s[i];
                if (c == '\\' && i + 1 < s.Length)
                {
                    c = s[++i];
                    c = c == 'n' ? '\n' : c == 'r' ? '\r' : c;
                }
                sb.Append(c);
            }
            return sb.ToString();
        }
    }
}
