// Stand-in for Plugin.Settings, which no registry here serves: a key-value store kept in a JSON file
// (EvriRia.settings.json in the user's local application data folder).
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace Plugin.Settings.Abstractions
{
    public interface ISettings
    {
        string GetValueOrDefault(string key, string defaultValue);
        bool AddOrUpdateValue(string key, string value);
    }
}

namespace Plugin.Settings
{
    public static class CrossSettings
    {
        /// <summary>
        /// The real CrossSettings uses each platform's preferences store; this one keeps every
        /// value in one JSON file and rereads it on each call.
        /// </summary>
        public static Abstractions.ISettings Current { get; } = new FileSettings(Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create),
            "EvriRia.settings.json"));

        private class FileSettings : Abstractions.ISettings
        {
            private readonly string _file;

            public FileSettings(string file)
            {
                _file = file;
            }

            public string GetValueOrDefault(string key, string defaultValue)
            {
                string value;
                return Read().TryGetValue(key, out value) ? value : defaultValue;
            }

            public bool AddOrUpdateValue(string key, string value)
            {
                lock (this)
                {
                    var values = Read();
                    values[key] = value;
                    File.WriteAllText(_file, JsonConvert.SerializeObject(values));
                }
                return true;
            }

            private Dictionary<string, string> Read()
            {
                return File.Exists(_file)
                    ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(_file))
                    : new Dictionary<string, string>();
            }
        }
    }
}
