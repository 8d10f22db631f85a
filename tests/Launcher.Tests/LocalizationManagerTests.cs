/*
 * Checks LocalizationManager.GetString under several UI cultures. It covers table choice, English
 * fallback for a key or culture without a translation, unknown keys, and templates given too few
 * arguments. Each lookup runs in its own AppDomain with the culture set on that domain's thread.
 * Inputs and results cross the domain boundary through SetData and GetData.
 */
using System;
using System.Globalization;
using System.Threading;
using Xunit;

namespace Launcher.Tests
{
    public class LocalizationManagerTests
    {
        [Theory]
        [InlineData("fr-CA", "Démarrer")]   // regional culture reaches its two-letter table
        [InlineData("zh-CN", "开始")]        // full-name table
        [InlineData("pt-BR", "Start")]      // no table for pt-BR or pt: English
        public void StartTextFollowsTheUICulture(string culture, string expected)
        {
            Assert.Equal(expected, GetStringUnder(culture, "Start"));
        }

        [Fact]
        public void KeyOnlyEnglishHasFallsBackToEnglishWithItsArgument()
        {
            Assert.Equal("Cannot change file a.dll", GetStringUnder("fr-FR", "CannotChangeFile", "a.dll"));
        }

        [Fact]
        public void UnknownKeyComesBackAsItself()
        {
            Assert.Equal("NoSuchKey", GetStringUnder("en-US", "NoSuchKey"));
        }

        [Fact]
        public void TemplateWithTooFewArgumentsComesBackRaw()
        {
            // Four placeholders but only three arguments: the template is expected back
            // unformatted instead of throwing.
            Assert.Equal("{0}: {1:P2} ({2} / {3})", GetStringUnder("en-US", "DownloadProgress", "Game Downloading", 0.5, "1 B"));
        }

        /// <summary>
        /// The table is chosen when the class is first used, so each culture gets a fresh AppDomain.
        /// </summary>
        private static string GetStringUnder(string culture, string key, params object[] args)
        {
            // Copying the current setup lets the new domain load the same assemblies. Unload in
            // the finally discards whatever class state the lookup built.
            AppDomain domain = AppDomain.CreateDomain(culture, null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                domain.SetData("culture", culture);
                domain.SetData("key", key);
                domain.SetData("args", args);
                // The callback runs inside the new domain, so it reads its inputs and leaves its
                // result as domain data rather than captured variables.
                domain.DoCallBack(GetStringInThisDomain);
                return (string)domain.GetData("text");
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }

        private static void GetStringInThisDomain()
        {
            AppDomain domain = AppDomain.CurrentDomain;
            CultureInfo previous = Thread.CurrentThread.CurrentUICulture;
            Thread.CurrentThread.CurrentUICulture = new CultureInfo((string)domain.GetData("culture"));
            try
            {
                domain.SetData("text", LocalizationManager.GetString((string)domain.GetData("key"), (object[])domain.GetData("args")));
            }
            finally
            {
                // Restores the thread's culture even if GetString throws.
                Thread.CurrentThread.CurrentUICulture = previous;
            }
        }
    }
}
