/*
 * Checks VersionHelper and SettingsManager against the real folders they use: config beside the
 * test assembly and the Game folder next to it. The constructor and Dispose both delete those
 * folders. Each test therefore starts and ends with nothing on disk, which the missing-file cases
 * rely on.
 */
using System;
using System.IO;
using Launcher.Scripts;
using Xunit;

namespace Launcher.Tests
{
    /// <summary>
    /// VersionHelper and SettingsManager share the launcher's config folder, so they are tested
    /// in one class, one test at a time.
    /// </summary>
    public class LocalFilesTests : IDisposable
    {
        /// <summary>
        /// The same paths VersionHelper and SettingsManager build, so the tests touch exactly the
        /// files the code reads.
        /// </summary>
        private static readonly string LauncherConfigDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "config");
        /// <summary>
        /// TrimEnd drops BaseDirectory's trailing separator, so GetDirectoryName yields the parent
        /// rather than the directory itself.
        /// </summary>
        private static readonly string GameDir = Path.Combine(
            Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar)), "Game");

        public LocalFilesTests()
        {
            // Clears anything left by an earlier run or an aborted test before this one starts.
            Dispose();
        }

        public void Dispose()
        {
            if (Directory.Exists(LauncherConfigDir)) Directory.Delete(LauncherConfigDir, true);
            if (Directory.Exists(GameDir)) Directory.Delete(GameDir, true);
        }

        [Fact]
        public void SavedVersionsReadBackPerPart()
        {
            VersionHelper.SaveLocalVersion(GameType.Launcher, 12);
            VersionHelper.SaveLocalVersion(GameType.Game, 34);

            Assert.Equal(12, VersionHelper.GetLocalVersion(GameType.Launcher));
            Assert.Equal(34, VersionHelper.GetLocalVersion(GameType.Game));
        }

        [Fact]
        public void MissingOrNonNumericVersionGivesZero()
        {
            Assert.Equal(0, VersionHelper.GetLocalVersion(GameType.Launcher));

            Directory.CreateDirectory(LauncherConfigDir);
            // Text that int.TryParse rejects must read as 0, the same as having no file.
            File.WriteAllText(Path.Combine(LauncherConfigDir, "version.txt"), "abc");
            Assert.Equal(0, VersionHelper.GetLocalVersion(GameType.Launcher));
        }

        [Fact]
        public void DeletingTheGameFolderDropsOnlyTheGameVersion()
        {
            VersionHelper.SaveLocalVersion(GameType.Launcher, 3);
            VersionHelper.SaveLocalVersion(GameType.Game, 5);

            // Removes only the Game folder; the launcher's config folder stays.
            Directory.Delete(GameDir, true);

            Assert.Equal(0, VersionHelper.GetLocalVersion(GameType.Game));
            Assert.Equal(3, VersionHelper.GetLocalVersion(GameType.Launcher));
        }

        [Fact]
        public void SettingsGiveUuidAndGMFlag()
        {
            WriteSettings("{\"uuid\": \"a1b2\", \"gm\": 1}");

            Assert.Equal("a1b2", SettingsManager.GetUUID());
            Assert.Equal(1, SettingsManager.GetGMFlag());
        }

        [Theory]
        [InlineData(null)]          // no file
        [InlineData("{}")]          // no keys
        [InlineData("not json")]    // unreadable
        public void SettingsWithoutValuesGiveEmptyUuidAndNormalChannel(string content)
        {
            // The null case writes no file and covers the File.Exists branch. The other cases
            // reach the parse failure or the missing-key check.
            if (content != null) WriteSettings(content);

            Assert.Equal("", SettingsManager.GetUUID());
            Assert.Equal(0, SettingsManager.GetGMFlag());
        }

        private static void WriteSettings(string content)
        {
            Directory.CreateDirectory(LauncherConfigDir);
            File.WriteAllText(Path.Combine(LauncherConfigDir, "settings.json"), content);
        }
    }
}
