using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using Microsoft.Win32;

namespace Darkest_Hour_Launcher
{
    /// <summary>
    /// Holds launcher options as exactly 16 lines of a text file, one value per line followed by a
    /// '#' comment. Setters clamp or replace invalid values, so loaded values are always in range.
    /// </summary>
    public class Settings
    {
        //constants
        const byte OPTIONS_COUNT = 16;
        const int MAX_RES_Y = 3600, MAX_RES_X = 4800;
        //launcher folder path
        string launcherDir;
        //properties

        //Language of launcher interface
        byte language;
        public byte Language
        {
            get { return language; }
            set
            {
                if (value < 0)
                    value = 0;
                language = value;
            }
        }

        //Play music in the launcher
        bool music;
        public bool Music
        {
            get { return music; }
            set { music = value; }
        }

        //URL to DH_Version.txt
        string server;
        public string Server
        {
            get { return server; }
            set { server = value; }
        }

        //Resolution preset, not used
        byte resolutionPreset;
        public byte ResolutionPreset
        {
            // Whatever value is assigned, the setter stores 6.
            get { return resolutionPreset; }
            //default = 6
            set { resolutionPreset = 6; }
        }

        //screen resolution width
        int resolutionX;
        public int ResolutionX
        {
            get { return resolutionX; }
            set
            {
                // An odd value is rounded up, then clamped to 1024..MAX_RES_X. For example, 1023
                // becomes 1024 and 4801 becomes 4802, then 4800. Both limits are even, so the
                // stored width is always even.
                if (value % 2 != 0)
                    value++;
                if (value < 1024)
                    value = 1024;
                if (value > MAX_RES_X)
                    value = MAX_RES_X;
                resolutionX = value;
            }
        }

        //screen resolution height
        int resolutionY;
        public int ResolutionY
        {
            get { return resolutionY; }
            set
            {
                // Same rule as the width, within 768..MAX_RES_Y. For example, 3601 becomes 3602,
                // then 3600.
                if (value % 2 != 0)
                    value++;
                if (value < 768)
                    value = 768;
                if (value > MAX_RES_Y)
                    value = MAX_RES_Y;
                resolutionY = value;
            }
        }

        //run game in windowed mode
        bool windowed;
        public bool Windowed
        {
            get { return windowed; }
            set { windowed = value; }
        }

        //play intro movie
        bool playMovie;
        public bool PlayMovie
        {
            get { return playMovie; }
            set { playMovie = value; }
        }

        //ExtraDebug
        byte extraDebug;
        public byte ExtraDebug
        {
            get { return extraDebug; }
            set
            {
                // Values above 2 are stored as 2, so only 0, 1 and 2 are ever kept.
                if (value < 0)
                {
                    extraDebug = 0;
                    return;
                }
                if (value > 2)
                {
                    extraDebug = 2;
                    return;
                }
                extraDebug = value;
            }
        }

        //load sounds
        bool sounds;
        public bool Sounds
        {
            get { return sounds; }
            set { sounds = value; }
        }

        //load unit pictures
        bool sprites;
        public bool Sprites
        {
            get { return sprites; }
            set { sprites = value; }
        }

        //use country specific gfx
        bool countrySpecificGfx;
        public bool CountrySpecificGfx
        {
            get { return countrySpecificGfx; }
            set { countrySpecificGfx = value; }
        }

        //always refresh main map screen
        bool alwaysRefreshMap;
        public bool AlwaysRefreshMap
        {
            get { return alwaysRefreshMap; }
            set { alwaysRefreshMap = value; }
        }

        //modes folder
        string moddir;
        public string Moddir
        {
            get { return moddir; }
            set
            {
                // Resolved against launcherDir. A missing folder falls back to "Mods" instead of
                // keeping the given name.
                if (Directory.Exists(Path.Combine(launcherDir, value)))
                {
                    moddir = value;
                }
                else
                {
                    //fallback to default
                    moddir = "Mods";
                }
            }
        }

        //Selected mod
        string mod;
        public string Mod
        {
            get { return mod; }
            set
            {
                //check is mod exists
                if (Directory.Exists(Path.Combine(launcherDir, Path.Combine(moddir, value))) == true)
                {
                    mod = value;
                }
                else
                {
                    //vanilla DH
                    mod = "";
                }
            }
        }

        //path of game install folder in Registry
        string registryPath;
        public string RegistryPath
        {
            get { return registryPath; }
            set { registryPath = value; }
        }

        //Constructor and methods

        public Settings(string launcherDir)
        {
            // launcherDir must be set before Default() and before any Moddir or Mod assignment,
            // because those setters combine paths with it.
            this.launcherDir = launcherDir;
            Default();
        }

        /// <summary>
        /// Assigns fields directly, bypassing the setter checks. These defaults already satisfy
        /// them.
        /// </summary>
        public void Default()
        {
            //language id
            language = 0; //English

            //play music
            music = true;

            //server of version CHECKSUM and DH_Version.txt
            server = @"http://patches.example/patches/DH_Version.txt";

            //resolution
            resolutionPreset = 6;
            resolutionX = 1024;
            resolutionY = 768;

            //do not run full screen
            windowed = false;

            //play startup movie
            playMovie = true;

            //savedebug option
            extraDebug = 0;

            //load audio
            sounds = true;

            //load sprites
            sprites = true;

            //use country gfx
            countrySpecificGfx = true;

            //refresh map when not in map mode
            alwaysRefreshMap = true;

            //place where to find mods, and selected mod
            moddir = "Mods";
            mod = "";

            //game registry
            registryPath = @"HKEY_LOCAL_MACHINE\SOFTWARE\Darkest Hour Team\Darkest Hour";
        }

        //load settings from ini file
        public void Load(string filePath)
        {
            //if no file located default settings are used
            if (File.Exists(filePath) == false)
                throw new NonCriticalError("NO_CONFIG_FILE_FOUND");

            // Values are read by position: line N is option N+1. Anything after '#' on a line is
            // ignored, so no stored value can contain '#'.
            string[] lines;
            try
            {
                lines = File.ReadAllLines(filePath);
            }
            catch (Exception)
            {
                throw new NonCriticalError("ERROR_READING_CONFIG");
            }

            //name value is skipped in my format to make it easier to read/write it for human

            //option 1 - launcher language (0 - English default)
            try
            {
                // Each value goes through its setter, so out-of-range values are corrected rather
                // than rejected. A file with fewer than 16 lines, or a number that does not parse
                // as the target type (for example, -1 or 300 for a byte), lands in the catch
                // below. Options assigned before the failure keep their new values.
                Language = byte.Parse(lines[0].Split('#')[0].Trim());

                //option 2 - play or not music
                Music = (lines[1].Split('#')[0].Trim() == "1") ? true : false;

                //option 3 - latest version patch index server
                Server = lines[2].Split('#')[0].Trim();

                //option 4 - load resolution preset, not used
                ResolutionPreset = byte.Parse(lines[3].Split('#')[0].Trim());

                //option 5 - screen width
                ResolutionX = int.Parse(lines[4].Split('#')[0].Trim());

                //option 6 - screen height
                ResolutionY = int.Parse(lines[5].Split('#')[0].Trim());

                //option 7 - windowed
                Windowed = (lines[6].Split('#')[0].Trim() == "1") ? true : false;

                //option 8 - play movie
                PlayMovie = (lines[7].Split('#')[0].Trim() == "1") ? true : false;

                //option 9 - savedebug option enable/disable, other options EXTRA and DEBUG were deleted as not needed.
                ExtraDebug = byte.Parse(lines[8].Split('#')[0].Trim());

                //option 10 - sounds enable/disable
                Sounds = (lines[9].Split('#')[0].Trim() == "1") ? true : false;

                //option 11 - sprites enable/disable
                Sprites = (lines[10].Split('#')[0].Trim() == "1") ? true : false;

                //option 12 - country specific gfx enable/disable
                CountrySpecificGfx = (lines[11].Split('#')[0].Trim() == "1") ? true : false;

                //option 13 - refresh map when not in map mode (enabled or not)
                AlwaysRefreshMap = (lines[12].Split('#')[0].Trim() == "1") ? true : false;

                //options 14 and 15 - mods dir name and selected mod
                Moddir = lines[13].Split('#')[0].Trim();
                // Must follow Moddir, because the Mod setter checks the folder under the moddir
                // just set.
                Mod = lines[14].Split('#')[0].Trim();

                //option 16 - registry path with link to the game folder
                RegistryPath = lines[15].Split('#')[0].Trim();
            }
            catch (Exception)
            {
                // Every parse or index failure is reported as the same non-critical code, so
                // callers can keep the current values.
                throw new NonCriticalError("ERROR_READING_CONFIG");
            }
        }

        //save settings to ini file
        public void Save(string filePath)
        {
            //build config content first
            string[] lines = new string[OPTIONS_COUNT];

            // Each line is written as the value, then " # ", then a description, matching the
            // Split('#') in Load. The order must stay identical to Load.
            lines[0] = Language + " # LANGUAGE (0 = English, 1 = French, etc.)";
            lines[1] = ((Music == true) ? "1" : "0") + " # MUSIC (1 for on)";
            lines[2] = Server + " # Remote path of the latest game version information, used by the launcher for updates";
            lines[3] = ResolutionPreset + " # Display resolution: 0 = do not change (default: 1024x768), 1 = 1152x864, 2 = 1280x768, 3 = 1280x1024, 4 = 1440x900, 5 = 1600x1024, 6 = user specified - see below";
            lines[4] = ResolutionX + " # Screen Width (used if 6 is selected as screen resolution - see above)";
            lines[5] = ResolutionY + " # Screen Height (used if 6 is selected as screen resolution - see above)";
            lines[6] = ((Windowed == true) ? "1" : "0") + " # Display mode: 0 = full screen, 1 = windowed";
            lines[7] = ((PlayMovie == true) ? "1" : "0") + " # Start-up movie: 0 = skip, 1 = play";
            lines[8] = ExtraDebug + " # Extra debug logs (savedebug.txt): 0 = disabled, 1 = enabled, 2 = enabled + extra map statistics";
            lines[9] = ((Sounds == true) ? "1" : "0") + " # Load game sounds: 0 = no sounds, 1 = load sounds";
            lines[10] = ((Sprites == true) ? "1" : "0") + " # Load unit sprites: 0 = no sprites, 1 = load unit sprites";
            lines[11] = ((CountrySpecificGfx == true) ? "1" : "0") + " # Load country specific unit and brigade pictures/models: 0 = load only generic pictures/models, 1 = load all available";
            lines[12] = ((AlwaysRefreshMap == true) ? "1" : "0") + " # Refresh map on resolutions higher then 1024x768 when not on Map mode. Enabling this will decrease game speed a bit (on higher resolutions only!), but resolves some cosmetic problems. 1 = Enabled, 0 = Disabled";
            lines[13] = Moddir + " # MODDIR folder. Default is Mods";
            lines[14] = Mod + " # Selected mod (must be a folder into MODDIR)";
            lines[15] = RegistryPath + " # Location of the game information in the Registry, lets the launcher determine the current game version";

            //write file
            try
            {
                // ASCII encoding: characters outside ASCII in the server URL, folder names or
                // registry path do not survive the round trip.
                File.WriteAllLines(filePath, lines, Encoding.ASCII);
            }
            catch (Exception)
            {
                throw new NonCriticalError("ERROR_WRITING_CONFIG");
            }
        }

        /// <summary>
        /// Adopts the primary monitor size only when it exactly matches one of the offered
        /// resolutions; otherwise the current settings stay unchanged.
        /// </summary>
        internal void DetectResolution(List<Point> availableResolutions)
        {
            Point resolution = new Point(SystemInformation.PrimaryMonitorSize.Width,
                SystemInformation.PrimaryMonitorSize.Height);
            foreach (Point p in availableResolutions)
            {
                // Point equality compares both X and Y.
                if (resolution.Equals(p))
                {
                    ResolutionPreset = 6;
                    ResolutionX = resolution.X;
                    ResolutionY = resolution.Y;
                    break;
                }
            }
        }

    }
}
