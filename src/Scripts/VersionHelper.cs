using System;
using System.IO;

namespace Launcher.Scripts
{
    /// <summary>
    /// Keeps each part's installed version as a number in version.txt inside that part's config
    /// folder. The game's lives in Game/config, so deleting Game/ (Repair) also drops its version.
    /// </summary>
    public static class VersionHelper
    {
        /// <summary>
        /// 0 means no version: the file is missing or holds no number.
        /// </summary>
        public static int GetLocalVersion(GameType type)
        {
            string versionFile = GetVersionFilePath(type);
            if (!File.Exists(versionFile))
            {
                return 0;
            }
            return int.TryParse(File.ReadAllText(versionFile).Trim(), out int version) ? version : 0;
        }

        public static void SaveLocalVersion(GameType type, int version)
        {
            string versionFile = GetVersionFilePath(type);
            Directory.CreateDirectory(Path.GetDirectoryName(versionFile));
            File.WriteAllText(versionFile, version.ToString());
        }

        private static string GetVersionFilePath(GameType type)
        {
            string launcherDir = AppDomain.CurrentDomain.BaseDirectory;
            if (type == GameType.Launcher)
            {
                return Path.Combine(launcherDir, "config", "version.txt");
            }
            string gameRootDir = Path.GetDirectoryName(launcherDir.TrimEnd(Path.DirectorySeparatorChar));
            return Path.Combine(gameRootDir, "Game", "config", "version.txt");
        }
    }
}
