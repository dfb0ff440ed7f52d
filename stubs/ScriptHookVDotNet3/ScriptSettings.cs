// Plain stand-in for ScriptHookVDotNet's ScriptSettings: reads an ini file of [section] and key=value lines.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace GTA
{
    public sealed class ScriptSettings
    {
        private readonly Dictionary<string, string> values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public static ScriptSettings Load(string path)
        {
            var settings = new ScriptSettings();
            if (!File.Exists(path))
            {
                return settings;
            }
            string section = "";
            foreach (string raw in File.ReadAllLines(path))
            {
                string line = raw.Trim();
                int equals = line.IndexOf('=');
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    section = line.Substring(1, line.Length - 2).Trim();
                }
                else if (equals > 0)
                {
                    settings.values[Key(section, line.Substring(0, equals).Trim())] = line.Substring(equals + 1).Trim();
                }
            }
            return settings;
        }

        public T GetValue<T>(string section, string name, T defaultValue)
        {
            string value;
            if (!values.TryGetValue(Key(section, name), out value))
            {
                return defaultValue;
            }
            return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
        }

        private static string Key(string section, string name)
        {
            return "[" + section + "]" + name;
        }
    }
}
