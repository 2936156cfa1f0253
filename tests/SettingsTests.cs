/*
 * Exercises Settings against a real temporary folder. Each test builds Settings on that folder,
 * writes or alters a settings.cfg there, and checks the values it reads back, the clamping and the
 * error codes. The constructor creates the folder with a MyMods\Alpha subfolder for the mod
 * checks, and Dispose removes it all. The assembly attribute turns off parallel test runs.
 */
using System;
using System.IO;
using Darkest_Hour_Launcher;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Launcher.Tests
{
    public class SettingsTests : IDisposable
    {
        /// <summary>
        /// A random name under the temp path; xUnit makes a new instance for each test, so each
        /// test gets its own folder.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public SettingsTests()
        {
            // Both levels must exist before Moddir = "MyMods" and Mod = "Alpha" are set; the
            // clamping test shows that missing folders make those values fall back to "Mods" and
            // the empty string.
            Directory.CreateDirectory(Path.Combine(dir, "MyMods", "Alpha"));
        }

        public void Dispose()
        {
            // The delete is recursive because Save and the error cases leave settings.cfg inside
            // the folder.
            Directory.Delete(dir, true);
        }

        [Fact]
        public void SaveThenLoadGivesTheValuesBackInSixteenLines()
        {
            Settings saved = new Settings(dir);
            saved.Language = 1;
            saved.Music = false;
            saved.Server = "http://127.0.0.1:1/v.txt";
            saved.ResolutionX = 1280;
            saved.ResolutionY = 1024;
            saved.Windowed = true;
            saved.PlayMovie = false;
            saved.ExtraDebug = 1;
            saved.Sounds = false;
            saved.Sprites = false;
            saved.CountrySpecificGfx = false;
            saved.AlwaysRefreshMap = false;
            saved.Moddir = "MyMods";
            saved.Mod = "Alpha";
            saved.RegistryPath = @"HKEY_CURRENT_USER\Software\Game";
            string file = Path.Combine(dir, "settings.cfg");
            saved.Save(file);

            string[] lines = File.ReadAllLines(file);
            // Each of the sixteen lines holds one value followed by a comment after " # ".
            Assert.Equal(16, lines.Length);
            Assert.Equal("1 # LANGUAGE (0 = English, 1 = French, etc.)", lines[0]);
            // The mod directory is expected at index 13.
            Assert.StartsWith("MyMods # ", lines[13]);

            Settings loaded = new Settings(dir);
            loaded.Load(file);
            Assert.Equal(1, loaded.Language);
            Assert.False(loaded.Music);
            Assert.Equal("http://127.0.0.1:1/v.txt", loaded.Server);
            // The preset is never set before saving, yet loading 1280 by 1024 is expected to give
            // preset 6.
            Assert.Equal(6, loaded.ResolutionPreset);
            Assert.Equal(1280, loaded.ResolutionX);
            Assert.Equal(1024, loaded.ResolutionY);
            Assert.True(loaded.Windowed);
            Assert.False(loaded.PlayMovie);
            Assert.Equal(1, loaded.ExtraDebug);
            Assert.False(loaded.Sounds);
            Assert.False(loaded.Sprites);
            Assert.False(loaded.CountrySpecificGfx);
            Assert.False(loaded.AlwaysRefreshMap);
            Assert.Equal("MyMods", loaded.Moddir);
            Assert.Equal("Alpha", loaded.Mod);
            Assert.Equal(@"HKEY_CURRENT_USER\Software\Game", loaded.RegistryPath);
        }

        [Fact]
        public void SettersClampValues()
        {
            Settings s = new Settings(dir);
            // Expected results: width 1023 rises to 1024, 1281 becomes 1282 and 5000 drops to
            // 4800; heights 701 and 1023 become 768 and 1024, and 3601 drops to 3600.
            s.ResolutionX = 1023;
            Assert.Equal(1024, s.ResolutionX);
            s.ResolutionX = 1281;
            Assert.Equal(1282, s.ResolutionX);
            s.ResolutionX = 5000;
            Assert.Equal(4800, s.ResolutionX);
            s.ResolutionY = 701;
            Assert.Equal(768, s.ResolutionY);
            s.ResolutionY = 1023;
            Assert.Equal(1024, s.ResolutionY);
            s.ResolutionY = 3601;
            Assert.Equal(3600, s.ResolutionY);
            s.ExtraDebug = 7;
            Assert.Equal(2, s.ExtraDebug);
            // Setting preset 0 is expected to read back as 6.
            s.ResolutionPreset = 0;
            Assert.Equal(6, s.ResolutionPreset);

            s.Moddir = "MyMods";
            s.Mod = "Missing";
            Assert.Equal("", s.Mod);
            s.Moddir = "Missing";
            Assert.Equal("Mods", s.Moddir);
        }

        [Theory]
        [InlineData(null, "NO_CONFIG_FILE_FOUND")]
        [InlineData(15, "ERROR_READING_CONFIG")]
        [InlineData(0, "ERROR_READING_CONFIG")]
        public void LoadReportsItsErrorCodes(int? lineCount, string code)
        {
            string file = Path.Combine(dir, "settings.cfg");
            if (lineCount.HasValue)
            {
                new Settings(dir).Save(file);
                string[] lines = File.ReadAllLines(file);
                // Zero does not shorten the file; it marks the case that replaces the first line
                // with the value 300, which is outside a byte's range.
                if (lineCount == 0)
                    lines[0] = "300 # not a byte";
                else
                    Array.Resize(ref lines, lineCount.Value);
                File.WriteAllLines(file, lines);
            }

            // For the null case no file was ever written, so Load should report the file as
            // missing.
            NonCriticalError error = Assert.Throws<NonCriticalError>(() => new Settings(dir).Load(file));
            Assert.Equal(code, error.Message);
        }
    }
}
