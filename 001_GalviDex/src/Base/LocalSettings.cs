/*
 * Keeps per-user settings as "name=value" lines in a text file under the application-data folder.
 * Each GetSetting and SetSetting call rereads the whole file through Read, with nothing cached.
 * SetSetting then rewrites every line, so names stay unique as it writes them. Values go out and
 * come back with the invariant culture, so a value such as 1.5 reads back the same under any
 * locale.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace GalviDex.Base
{
    /// <summary>
    /// Settings kept per user in a file named after the settings class, one "name=value" line
    /// each, so a value set in one run is read in the next.
    /// </summary>
    public class LocalSettings
    {
        private readonly string filePath;

        public LocalSettings()
        {
            // GetType() gives the runtime type, so each subclass gets its own file named after
            // itself, not a shared LocalSettings.settings.
            filePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                "GalviDex", GetType().Name + ".settings");
        }

        public T GetSetting<T>(string name, T defaultValue)
        {
            string value;
            if (!Read().TryGetValue(name, out value))
            {
                return defaultValue;
            }

            // Parses with the invariant culture, matching the Convert.ToString in SetSetting, so a
            // stored "1.5" reads back as 1.5.
            return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
        }

        public void SetSetting<T>(string name, T value)
        {
            var settings = Read();
            settings[name] = Convert.ToString(value, CultureInfo.InvariantCulture);
            Directory.CreateDirectory(Path.GetDirectoryName(filePath));
            File.WriteAllLines(filePath, settings.Select(s => s.Key + "=" + s.Value));
        }

        private Dictionary<string, string> Read()
        {
            if (!File.Exists(filePath))
            {
                return new Dictionary<string, string>();
            }

            // Lines without '=' are skipped, and each line splits at its first '=': "a=b=c" gives
            // name "a" and value "b=c".
            return File.ReadAllLines(filePath)
                .Where(line => line.Contains("="))
                .ToDictionary(line => line.Substring(0, line.IndexOf('=')), line => line.Substring(line.IndexOf('=') + 1));
        }
    }
}
