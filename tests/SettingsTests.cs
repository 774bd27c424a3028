/*
 * Tests for the static Settings fields, which persist between tests, so the constructor resets
 * them and deletes the config file before each test and Dispose deletes it after. Each test writes
 * config.xml by hand or through SaveSettings, loads it directly or through Plugin.Start, and
 * checks the fields and what LoadSettings returns.
 */
using System;
using System.Drawing;
using System.IO;
using TvLibrary;
using TvServerPlugin.Properties;
using Xunit;

namespace TvServerPlugin
{
    public class SettingsTests : IDisposable
    {
        static readonly string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "TV4Home", "TVServerPlugin");
        static readonly string file = Path.Combine(folder, "config.xml");

        /// <summary>
        /// xUnit builds a new instance for each test, so this runs before every one; the values 1
        /// and "old" show whether a load left a field untouched.
        /// </summary>
        public SettingsTests()
        {
            // The folder is created first because File.Delete throws when the folder is missing,
            // though not when only the file is.
            Directory.CreateDirectory(folder);
            File.Delete(file);
            Settings.httpPort = 1;
            Settings.webUid = "old";
            Settings.webPwd = "old";
        }

        public void Dispose()
        {
            File.Delete(file);
        }

        [Fact]
        public void StartLoadsConfig()
        {
            File.WriteAllText(file, "<appconfig><config httpport=\"4322\" username=\"me\" password=\"pw\" /></appconfig>");
            ITvServerPlugin plugin = new Plugin();
            plugin.Start();
            Assert.Equal(4322, Settings.httpPort);
            Assert.Equal("me", Settings.webUid);
            Assert.Equal("pw", Settings.webPwd);
        }

        [Fact]
        public void SaveThenLoadReadsValuesBack()
        {
            Settings.httpPort = 8080;
            Settings.webUid = "admin";
            Settings.webPwd = "secret";
            Settings.SaveSettings();
            // Clearing the fields proves the asserted values come from the file.
            Settings.httpPort = 0;
            Settings.webUid = Settings.webPwd = null;
            Assert.True(Settings.LoadSettings());
            Assert.Equal(8080, Settings.httpPort);
            Assert.Equal("admin", Settings.webUid);
            Assert.Equal("secret", Settings.webPwd);
        }

        [Fact]
        public void AllBitmapsLoad()
        {
            foreach (Bitmap bitmap in new[] { Resources.BugReportIcon, Resources.Error24px, Resources.Error64px, Resources.Info24px, Resources.Info48px, Resources.OK24px, Resources.OK64px, Resources.TV4Home_Logo, Resources.TV4Home_Logo_small })
                Assert.True(bitmap.Width > 0);
        }

        [Fact]
        public void MissingFileKeepsFields()
        {
            // With no file, LoadSettings should still return true and keep the earlier values.
            Assert.True(Settings.LoadSettings());
            Assert.Equal(1, Settings.httpPort);
            Assert.Equal("old", Settings.webUid);
        }

        /// <summary>
        /// One case has a non-numeric port and the other lacks a password; both should fail and
        /// leave webPwd unchanged.
        /// </summary>
        [Theory]
        [InlineData("httpport=\"abc\" username=\"me\" password=\"pw\"")]
        [InlineData("httpport=\"4322\" username=\"me\"")]
        public void BadConfigFails(string attributes)
        {
            File.WriteAllText(file, "<appconfig><config " + attributes + " /></appconfig>");
            Assert.False(Settings.LoadSettings());
            Assert.Equal("old", Settings.webPwd);
        }
    }
}
