using System;
using System.IO;
using LitJson;

namespace Launcher.Scripts
{
    /// <summary>
    /// Reads config/settings.json in the launcher's folder, e.g. {"uuid": "a1b2", "gm": 1}.
    /// The launcher never writes it: whoever installs the launcher places it.
    /// </summary>
    public static class SettingsManager
    {
        public static string GetUUID()
        {
            JsonData uuid = ReadSetting("uuid");
            return uuid == null ? "" : uuid.ToString();
        }

        /// <summary>
        /// 0 is the normal update channel.
        /// </summary>
        public static int GetGMFlag()
        {
            JsonData gm = ReadSetting("gm");
            return gm != null && int.TryParse(gm.ToString(), out int flag) ? flag : 0;
        }

        /// <summary>
        /// Null when the file or the key is missing, or the file is not a JSON object.
        /// </summary>
        private static JsonData ReadSetting(string key)
        {
            string settingsFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "config", "settings.json");
            try
            {
                if (!File.Exists(settingsFile))
                {
                    return null;
                }
                JsonData settings = JsonMapper.ToObject(File.ReadAllText(settingsFile));
                return settings.ContainsKey(key) ? settings[key] : null;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
