/*
 * Runs a Windows Forms launcher that sets up and starts the game executable found in its own
 * directory. Main_Load does all setup in one fixed order. It loads settings and localization and
 * stops early if required files are missing. It then lists the 16-bit display modes, the mod
 * folders and the languages, and fills the widgets. Last, it starts two BackgroundWorkers that
 * fetch a version reply and HTML news; their completion handlers update the form on the UI thread.
 * The programStarting flag keeps the language handler from relocalizing until setup ends.
 * SaveSettings copies the widget state back into the Settings object and writes it before the game
 * or the patch link is opened.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Darkest_Hour_Launcher
{
    /// <summary>
    /// Launcher for the game.
    /// </summary>
    public partial class Main : Form
    {
        #region Constants

        /// <summary>
        /// Name of the EXE to execute
        /// </summary>
        const string EXE_NAME               = "Darkest Hour.exe";

        /// <summary>
        /// Name of the config file
        /// </summary>
        const string CONFIG_FILE            = "settings.cfg";

        /// <summary>
        /// Minimum resolution to be considered in multiplayer server browser (horizontal).
        /// </summary>
        const int MIN_RES_X                 = 1024;

        /// <summary>
        /// Maximum resolution to be considered in multiplayer server browser (horizontal).
        /// </summary>
        const int MAX_RES_X                 = 4800;

        /// <summary>
        /// Minimum resolution to be considered in multiplayer server browser (vertical).
        /// </summary>
        const int MIN_RES_Y                 = 768;

        /// <summary>
        /// Maximum resolution to be considered in multiplayer server browser (vertical).
        /// </summary>
        const int MAX_RES_Y                 = 3600;

        /// <summary>
        /// Enum for video modes.
        /// See http://pinvoke.net/default.aspx/user32/EnumDisplaySettings.html
        /// </summary>
        private const int ENUM_CURRENT_SETTINGS  = -1;

        /// <summary>
        /// Enum for video modes.
        /// See http://pinvoke.net/default.aspx/user32/EnumDisplaySettings.html
        /// </summary>
        private const int ENUM_REGISTRY_SETTINGS = -2;

        #endregion


        #region Non-constant fields

        /// <summary>
        /// Location of the launcher.
        /// </summary>
        private readonly string launcherDir    = 
            System.IO.Path.GetDirectoryName(System.Environment.GetCommandLineArgs()[0]);

        /// <summary>
        /// Distinct display modes that passed the 16-bit and size filter in Main_Load, sorted by
        /// PointComparer. Main_Load guarantees at least one entry, falling back to 1024x768, and
        /// both Config.DetectResolution and the resolution combo rely on that.
        /// </summary>
        private List<Point> availableResolutions = new List<Point>();
        /// <summary>
        /// Names of the immediate subdirectories of the mod directory. They are shown after the "no
        /// mod" entry in comboMod, so list index i sits at combo index i + 1.
        /// </summary>
        private List<string> availableMods = new List<string>();

        /// <summary>
        /// Class for worker thread for downloading latest patch version from remote server.
        /// </summary>
        private BackgroundWorker GetLatestVersionWorker = new BackgroundWorker();

        /// <summary>
        /// Class for worker thread for loading news from remote server.
        /// </summary>
        private BackgroundWorker DownloadOnlineContentWorker = new BackgroundWorker();

        /// <summary>
        /// Ugly: used to prevent event firing on form initialization
        /// </summary>
        private bool programStarting = true;

        /// <summary>
        /// Current version of the game.
        /// </summary>
        private string currentVersion = "?.?.?";

        /// <summary>
        /// Latest version of the game, as announced on the server.
        /// </summary>
        private string latestVersion = "?.?.?";

        /// <summary>
        /// Object representing the current launcher configuration.
        /// </summary>
        private Settings Config;

        /// <summary>
        /// Set to true if a config file did not exist and the launcher had to establish default values.
        /// </summary>
        private bool noConfig;

        /// <summary>
        /// Indicates whether the video adapter and desktop configuration support windowed mode.
        /// </summary>
        private bool windowedModeAvailable;

        /// <summary>
        /// Class handling launcher language.
        /// </summary>
        private Localization Locale;

        /// <summary>
        /// Timer object for killing hung downloads
        /// </summary>
        private System.Threading.Timer timer;

        /// <summary>
        /// Tooltip to explain the Fullscreen button.
        /// </summary>
        private ToolTip tipFullscreen    = new ToolTip();

        /// <summary>
        /// Tooltip to explain the Windowed button.
        /// </summary>
        private ToolTip tipWindowed      = new ToolTip();

        /// <summary>
        /// Tooltip to explain the Language selector.
        /// </summary>
        private ToolTip tipLanguage      = new ToolTip();

        /// <summary>
        /// Tooltip to explain the Music checkbox.
        /// </summary>
        private ToolTip tipMusic         = new ToolTip();

        /// <summary>
        /// Tooltip to explain the PlayMovie checkbox.
        /// </summary>
        private ToolTip tipPlayMovie     = new ToolTip();

        /// <summary>
        /// Tooltip to explain the Sounds checkbox.
        /// </summary>
        private ToolTip tipSounds        = new ToolTip();

        /// <summary>
        /// Tooltip to explain the Sprites checkbox.
        /// </summary>
        private ToolTip tipSprites       = new ToolTip();

        /// <summary>
        /// Tooltip to explain the CountrySpecificModels checkbox.
        /// </summary>
        private ToolTip tipCountrySpecificModels = new ToolTip();

        /// <summary>
        /// Tooltip to explain Mod selector.
        /// </summary>
        private ToolTip tipMod           = new ToolTip();

        /// <summary>
        /// Tooltip to explain Current Version text box.
        /// </summary>
        private ToolTip tipCurrentVersion= new ToolTip();

        /// <summary>
        /// Tooltip to explain Latest Version text box.
        /// </summary>
        private ToolTip tipLatestVersion = new ToolTip();

        /// <summary>
        /// Direct link to the latest patchfile.
        /// </summary>
        private Uri latestPatchURL;

        /// <summary>
        /// Array of languages from the config file. Is a superset of Combobox.Items.
        /// </summary>
        string[] allLanguages;

        #endregion

        #region Interop

        /// <summary>
        /// Gets the handle of the desktop window.
        /// For more information see http://msdn.microsoft.com/library/en-us/winui/winui/windowsuserinterface/windowing/windows/windowreference/windowfunctions/getdesktopwindow.asp
        /// </summary>
        /// <returns>Handle of the desktop window.</returns>
        [DllImport("user32.dll")]
        public static extern IntPtr GetDesktopWindow();

        /// <summary>
        /// Retrieves the display device context for the specified window.
        /// For more information see http://msdn.microsoft.com/library/en-us/gdi/devcons_3qqd.asp
        /// </summary>
        /// <param name="hWnd">Handle of the window.</param>
        /// <returns>The device context.</returns>
        [DllImport("user32.dll")]
        public static extern IntPtr GetWindowDC(IntPtr hWnd);

        /// <summary>
        /// Gets information about the specified device's capabilities.
        /// For more information see http://msdn.microsoft.com/library/en-us/gdi/devcons_8msa.asp
        /// </summary>
        /// <param name="hDC">Device context.</param>
        /// <param name="nIndex">Index of the capability to be returned.</param>
        /// <returns>The capability value.</returns>
        [DllImport("gdi32.dll")]
        public static extern int GetDeviceCaps(IntPtr hDC, int nIndex);

        /// <summary>
        /// Releases a device context obtained with GetWindowDC.
        /// </summary>
        /// <param name="hWnd">Handle of the window.</param>
        /// <param name="hDC">Device context.</param>
        /// <returns>1 if the device context was released, 0 otherwise.</returns>
        [DllImport("user32.dll")]
        public static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

        /// <summary>
        /// Retrieves information about one of the graphics modes for a display device.
        /// See http://pinvoke.net/default.aspx/user32/EnumDisplaySettings.html
        /// </summary>
        /// <param name="deviceName">Device name.</param>
        /// <param name="modeNum">Graphics mode.</param>
        /// <param name="devMode">Reference to device mode structure.</param>
        /// <returns>True if succeeded, false otherwise.</returns>
        [DllImport("user32.dll")]
        public static extern bool EnumDisplaySettings(string deviceName, int modeNum, ref DEVMODE devMode);

        #endregion

        #region Public members

        /// <summary>
        /// Constructor for the launcher.
        /// </summary>
        public Main()
        {
            // Creates the designer controls only. All settings, detection and network work waits
            // for Main_Load, which runs when the form is first loaded.
            InitializeComponent();
        }

        /// <summary>
        /// Launcher initialization is here.
        /// Good place to test for software and hardware compatibility.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Event data.</param>
        private void Main_Load(object sender, EventArgs e)
        {
            // The finally at the end clears programStarting on every exit path, including the
            // early returns after Application.Exit, so later language changes relocalize the form.
            try
            {
                // Config must exist before anything else, because every localized message below
                // passes Config.Language to Locale.GetString.
                Config = new Settings(launcherDir);

                // Establish language
                if (!File.Exists(Path.Combine(launcherDir, @"config\launcher.csv")))
                {
                    MessageBox.Show("Localization file 'launcher.csv' not found in 'config' subdirectory." +
                        " Please reinstall the game files to use the launcher.",
                        "Critical error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // Application.Exit only asks the message loop to close the forms. The return
                    // is what stops the rest of setup from running without localization.
                    Application.Exit();
                    return;
                }
                try
                {
                    // Any exception while reading the CSV is treated as fatal, since every later
                    // message, label and tooltip depends on Locale.
                    Locale = new Localization(Path.Combine(launcherDir, @"config\launcher.csv"));
                }
                catch
                {
                    MessageBox.Show("Error reading localization file 'launcher.csv' in 'config' subdirectory." +
                        " Please reinstall the game files to use the launcher.",
                        "Critical error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Application.Exit();
                    return;
                }
                if (!File.Exists(Path.Combine(launcherDir, EXE_NAME)))
                {
                    // Passing /nogameexe as the first command-line argument skips this check, so
                    // the launcher can open without the game executable beside it. Any other
                    // argument still aborts.
                    if (!( Environment.GetCommandLineArgs().Length > 1 &&
                        Environment.GetCommandLineArgs()[1] == "/nogameexe") )
                    {
                        MessageBox.Show(Locale.GetString("EXE_NOT_FOUND", Config.Language),
                            Locale.GetString("CRITICAL_ERROR", Config.Language), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        Application.Exit();
                        return;
                    }
                }

                // Read user preferences
                // if not found, go with defaults
                try
                {
                    // Only NonCriticalError is caught here. The user chooses between quitting and
                    // continuing with Config.Default values, and noConfig then triggers language
                    // and resolution detection further down.
                    Config.Load(Path.Combine(launcherDir, CONFIG_FILE));
                }
                catch (NonCriticalError error)
                {
                    if (MessageBox.Show(Locale.GetString(error.Message, Config.Language), 
                        Locale.GetString("ERROR", Config.Language), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                    {
                        Application.Exit();
                        return;
                    }
                    else
                    {
                        Config.Default();
                        noConfig = true;
                    }
                }

                // Read screen resolution and capabilities
                // if successful, generate list of available resolutions
                try
                {
                    // The desktop's colour depth decides windowed mode: it is offered only when
                    // the desktop itself runs at 16 bits per pixel. For example, a 32-bit desktop
                    // leaves windowedModeAvailable false.
                    IntPtr hdc = GetWindowDC(GetDesktopWindow());
                    int desktopDepth = GetDeviceCaps(hdc, 12); // BITSPIXEL device constant index as per API docs
                    // The device context from GetWindowDC is released right after reading the one
                    // capability it was needed for.
                    ReleaseDC(GetDesktopWindow(), hdc);
                    windowedModeAvailable = (desktopDepth == 16);

                    DEVMODE modes = new DEVMODE();
                    // EnumDisplaySettings reads dmSize to learn how large a structure it was
                    // given. It is set once before the loop, and the same struct is reused for
                    // every mode.
                    modes.dmSize = (short)Marshal.SizeOf(typeof(DEVMODE));
                    int r = 0;
                    // Mode numbers 0, 1, 2 and so on are queried until the call returns false,
                    // which marks the end of the adapter's mode list.
                    while (EnumDisplaySettings(null, r++, ref modes))
                    {
                        // A mode is kept only at 16 bits per pixel and inside 1024..4800 by
                        // 768..3600. For example, 1920x1080 at 16 bpp is added, while 1920x1080 at
                        // 32 bpp and 800x600 are not. The same size at another refresh rate is
                        // skipped by the Contains check.
                        if ( modes.dmBitsPerPel == 16
                            && modes.dmPelsWidth  <= Main.MAX_RES_X
                            && modes.dmPelsHeight <= Main.MAX_RES_Y
                            && modes.dmPelsWidth  >= Main.MIN_RES_X
                            && modes.dmPelsHeight >= Main.MIN_RES_Y
                            && !availableResolutions.Contains(new Point(modes.dmPelsWidth, modes.dmPelsHeight))
                        )
                            availableResolutions.Add(new Point(modes.dmPelsWidth, modes.dmPelsHeight));
                    }

                    // After sorting, entries run by width and then by height, e.g. 1024x768,
                    // 1280x800, 1280x1024.
                    availableResolutions.Sort(new PointComparer());
                }
                catch (Exception)
                {
                    // On any failure during detection, the list is reset to the single minimum
                    // mode and the stored resolution is forced to match it. This keeps the combo
                    // and the saved values consistent.
                    MessageBox.Show(Locale.GetString("ERROR_READING_GFX_CAPS", Config.Language),
                        Locale.GetString("ERROR", Config.Language), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    Config.ResolutionX = Main.MIN_RES_X;
                    Config.ResolutionY = Main.MIN_RES_Y;
                    availableResolutions.Clear();
                    availableResolutions.Add(new Point(Main.MIN_RES_X, Main.MIN_RES_Y));
                    // no point in trying any further...
                }
                // If no 16-bit mode is in range, the list also falls back to 1024x768, so it is
                // never empty afterwards.
                if (availableResolutions.Count < 1)
                {
                    MessageBox.Show(Locale.GetString("NO_SUPPORTED_RESOLUTION", Config.Language),
                        Locale.GetString("ERROR", Config.Language), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    Config.ResolutionX = Main.MIN_RES_X;
                    Config.ResolutionY = Main.MIN_RES_Y;
                    availableResolutions.Clear();
                    availableResolutions.Add(new Point(Main.MIN_RES_X, Main.MIN_RES_Y));
                }

                // Build list of available mods
                string searchPath = Path.Combine(launcherDir, Config.Moddir);
                // Config.Moddir is relative to the launcher directory. Only folder names become
                // mod entries, and a missing mod folder just leaves the list empty.
                if (Directory.Exists(searchPath))
                {
                    DirectoryInfo dir = new DirectoryInfo(searchPath);
                    DirectoryInfo[] modDirs = dir.GetDirectories();
                    foreach (DirectoryInfo di in modDirs)
                        availableMods.Add(di.Name);
                }

                // Build the list of available languanges
                comboLanguage.Items.Clear();
                // GetListOfLanguages fills the visible choices, while allLanguages below holds the
                // full list that Config.Language indexes into. The two FindLanguageIndex methods
                // translate between them.
                foreach (string language in Locale.GetListOfLanguages())
                    comboLanguage.Items.Add(language);
                // With no visible language the launcher cannot label its controls, so it exits.
                // This message is in English because no language can be chosen.
                if (comboLanguage.Items.Count < 1)
                {
                    MessageBox.Show("No languages available to be displayed. "
                        + "Please reinstall the game files to use the launcher.",
                        "Critical error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Application.Exit();
                    return;
                }
                allLanguages = Locale.GetListOfAllLanguages();

                // Apply settings after detection
                // done here so that defaults can be adjusted later on
                if (noConfig)
                {
                    // Detection runs only when no config file was loaded, so saved preferences are
                    // never replaced here. A failure falls back to language index 0 and the
                    // minimum resolution.
                    try
                    {
                        Config.Language = Locale.DetectLanguage();
                        // DetectResolution receives the filtered list, so a detected resolution is
                        // one the combo will contain.
                        Config.DetectResolution(availableResolutions);
                    }
                    catch
                    {
                        Config.Language    = 0;
                        Config.ResolutionX = Main.MIN_RES_X;
                        Config.ResolutionY = Main.MIN_RES_Y;
                    }
                }

                // Assign settings to GUI widgets
                try
                {
                    // Setting SelectedIndex raises comboLanguage_SelectedIndexChanged, which
                    // writes Config.Language back through FindLanguageIndexInAllLanguages;
                    // programStarting keeps it from relocalizing yet. If the stored index is past
                    // the end of allLanguages, the lookup throws and the first visible language is
                    // selected instead.
                    comboLanguage.SelectedIndex = FindLanguageIndexInVisibleLanguages(Config.Language);
                }
                catch
                {
                    comboLanguage.SelectedIndex = 0;
                }
                radioWindowed.Checked = Config.Windowed;
                updownWidth.Value     = Config.ResolutionX;
                updownHeight.Value    = Config.ResolutionY;
                // These bounds match the constants used by the mode filter, so custom windowed
                // sizes share the 1024x768 to 4800x3600 range.
                updownWidth.Minimum   = Main.MIN_RES_X;
                updownWidth.Maximum   = Main.MAX_RES_X;
                updownHeight.Minimum  = Main.MIN_RES_Y;
                updownHeight.Maximum  = Main.MAX_RES_Y;
                checkPlayMovie.Checked = Config.PlayMovie;
                checkMusic.Checked    = Config.Music;
                checkSounds.Checked   = Config.Sounds;
                checkSprites.Checked  = Config.Sprites;
                checkCountrySpecificModels.Checked = Config.CountrySpecificGfx;
                // Items are "WxH" strings, e.g. "1280x1024". SaveSettings parses this text back by
                // splitting at 'x', so the format must stay the same.
                foreach (Point res in availableResolutions)
                    comboResolution.Items.Add(res.X + "x" + res.Y);
                if (comboResolution.Items.Count < 1) // done as a last resort fallback,
                 // since attempting to call sorted[0] throws an exception
                    comboResolution.Items.Add("1024x768");
                try
                {
                    // Index 0 is selected first, so a stored resolution missing from the list
                    // still leaves the smallest listed mode selected. One typed into the windowed
                    // fields is an example.
                    comboResolution.SelectedIndex = 0;
                    for (int i = 0; i < comboResolution.Items.Count; i++)
                    {
                        if (Config.ResolutionX + "x" + Config.ResolutionY == comboResolution.Items[i].ToString())
                        {
                            comboResolution.SelectedIndex = i;
                            break;
                        }
                    }
                }
                catch
                {
                    comboResolution.SelectedIndex = 0;
                }
                // Without a 16-bit desktop, windowed mode is shown grayed out, fullscreen is
                // forced and the width and height fields are hidden. radioWindowed_CheckedChanged
                // then snaps any later click back to fullscreen.
                if (!windowedModeAvailable)
                {
                    radioWindowed.ForeColor = SystemColors.GrayText;
                    radioWindowed.CheckedChanged += new System.EventHandler(radioWindowed_CheckedChanged);
                    radioFullscreen.Checked = true;
                    labelResolution2.Visible = false;
                    updownHeight.Visible = false;
                    updownWidth.Visible = false;
                    labelX.Visible = false;
                }
                else
                {
                    // Both radio buttons are set explicitly so the pair reflects the stored
                    // Windowed flag. The 16-bit desktop notice is needed only when windowed mode
                    // is unavailable.
                    radioFullscreen.Checked = !Config.Windowed;
                    radioWindowed.Checked = Config.Windowed;
                    labelDesktop16bpp.Visible = false;
                }
                // The localized "no mod" entry always sits at index 0. The stored mod is matched
                // by exact folder name, and a mod whose folder has vanished leaves index 0
                // selected.
                comboMod.Items.Add(Locale.GetString("NO_MOD", Config.Language));
                    foreach (string mod in availableMods)
                        comboMod.Items.Add(mod);
                    comboMod.SelectedIndex = 0;
                    for (int i = 0; i < comboMod.Items.Count; i++)
                    {
                        if (comboMod.Items[i].ToString() == Config.Mod)
                        {
                            comboMod.SelectedIndex = i;
                            break;
                        }
                    }

                // Disable checkboxes that require it
                comboResolution.Enabled = !radioWindowed.Checked;
                // Fullscreen uses the fixed mode list and windowed uses the free width and height
                // fields, so only one of the two groups is enabled. The radio handlers repeat this
                // when the choice changes.
                labelResolution.Enabled = !radioWindowed.Checked;
                labelResolution2.Enabled = radioWindowed.Checked;
                updownWidth .Enabled = radioWindowed.Checked;
                updownHeight.Enabled = radioWindowed.Checked;
                labelX      .Enabled = radioWindowed.Checked;

                // Attempt to get latest game version
                // Take patch version from there
                try
                {
                    // An empty Server setting skips the version download entirely, leaving the
                    // latest version at its "?.?.?" placeholder.
                    if (Config.Server != "")
                    {
                        GetLatestVersionWorker.WorkerSupportsCancellation = true;
                        GetLatestVersionWorker.DoWork += new DoWorkEventHandler(GetLatestVersionWorker_DoWork);
                        GetLatestVersionWorker.RunWorkerCompleted +=
                            new RunWorkerCompletedEventHandler(GetLatestVersionWorker_RunWorkerCompleted);
                        // The server address reaches GetLatestVersionWorker_DoWork through
                        // e.Argument. Its result arrives in
                        // GetLatestVersionWorker_RunWorkerCompleted on the UI thread.
                        GetLatestVersionWorker.RunWorkerAsync(Config.Server);
                    }
                    // get current version from registry
                    RegistryKey gameRegistryKey;
                    try
                    {
                        // RegistryPath holds a full key name; its hive prefix picks the root and
                        // is then cut off. For example, "HKEY_CURRENT_USER\A\B" opens subkey "A\B"
                        // under Registry.CurrentUser. Any path not containing the
                        // HKEY_LOCAL_MACHINE text is treated as a current-user path.
                        if (Config.RegistryPath.Contains("HKEY_LOCAL_MACHINE"))
                            gameRegistryKey = Registry.LocalMachine.OpenSubKey(Config.RegistryPath.Remove(0, "HKEY_LOCAL_MACHINE\\".Length));
                        else
                            gameRegistryKey = Registry.CurrentUser.OpenSubKey(Config.RegistryPath.Remove(0, "HKEY_CURRENT_USER\\".Length));
                        // A missing key makes OpenSubKey return null and GetValue throw, and a
                        // non-string value fails the cast. Both land in the catch, with the update
                        // button disabled and the label showing the placeholder.
                        currentVersion = (string)gameRegistryKey.GetValue("Version", "?.?.?");

                        // The version worker reports back through the UI thread's message queue,
                        // so latestVersion is normally still "?.?.?" here and this yields false.
                        // GetLatestVersionWorker_RunWorkerCompleted re-evaluates the button once
                        // the download finishes.
                        buttonUpdate.Enabled = IsNewerVersionAvailable(currentVersion, latestVersion);
                    }
                    catch
                    {
                        buttonUpdate.Enabled = false;
                    }
                    finally
                    {
                        labelCurVer.Text = currentVersion;
                    }
                }
                catch
                {
                    // Reached only for failures outside the inner registry block, such as while
                    // wiring up the version worker.
                    buttonUpdate.Enabled = false;
                    labelCurVer.Text = "?.?.?";
                    labelLatVer.Text = "?.?.?";
                }

                // Localize the whole interface
                try
                {
                    // Localizing in this block is best effort. Any exception, including one from
                    // LoadOnlineContent, is swallowed so the launcher still opens with its
                    // designer texts.
                    Locale.LocalizeInterface(this, Config.Language);
                    Locale.LocalizeTooltip(tipFullscreen     , "tipFullscreen"     , radioFullscreen , radioFullscreen , true, Config.Language);
                    // Windowed mode gets a different tooltip key depending on whether a 16-bit
                    // desktop made it available.
                    Locale.LocalizeTooltip(tipWindowed       , windowedModeAvailable ? "tipWindowed2" : "tipWindowed", radioWindowed, radioWindowed, windowedModeAvailable, Config.Language);
                    Locale.LocalizeTooltip(tipLanguage       , "tipLanguage"       , comboLanguage   , labelLanguage   , true, Config.Language);
                    Locale.LocalizeTooltip(tipMusic          , "tipMusic"          , checkMusic      , checkMusic      , true, Config.Language);
                    Locale.LocalizeTooltip(tipPlayMovie      , "tipPlayMovie"      , checkPlayMovie  , checkPlayMovie  , true, Config.Language);
                    Locale.LocalizeTooltip(tipSounds         , "tipSounds"         , checkSounds     , checkSounds     , true, Config.Language);
                    Locale.LocalizeTooltip(tipSprites        , "tipSprites"        , checkSprites    , checkSprites    , true, Config.Language);
                    Locale.LocalizeTooltip(tipCountrySpecificModels, "tipCountrySpecificModels", checkCountrySpecificModels, checkCountrySpecificModels, true, Config.Language);
                    Locale.LocalizeTooltip(tipMod            , "tipMod"            , comboMod        , groupMod        , true, Config.Language);
                    // Version tooltips stay active only while the value is the "?.?.?"
                    // placeholder; once a real version is shown they are switched off.
                    if (currentVersion == "?.?.?")
                        Locale.LocalizeTooltip(tipCurrentVersion , "tipCurrentVersion" , labelCurVer     , labelCurrentGameVersion,false, Config.Language);
                    else
                        tipCurrentVersion.Active = false;
                    if (latestVersion == "?.?.?")
                        Locale.LocalizeTooltip(tipLatestVersion  , "tipLatestVersion"  , labelLatVer     , labelLatestGameVersion ,false, Config.Language);
                    else
                        tipLatestVersion.Active = false;
                    // The "no mod" entry is replaced in place with the text for the current
                    // language. Its index 0 is what SaveSettings maps to an empty mod name.
                    if (comboMod.Items.Count > 0)
                        comboMod.Items[0] = Locale.GetString("NO_MOD", Config.Language);
                    // News loading starts only after the interface language is known, since
                    // LoadOnlineContent first shows a localized loading message.
                    LoadOnlineContent();
                }
                catch
                {
                }

                // Load pretty picture on top
                try
                {
                    // A missing or unreadable logo image only leaves the picture box empty.
                    pictureLogo.Load(Path.Combine(launcherDir, @"gfx\launcher.png"));
                }
                catch
                {
                    pictureLogo.Image = null;
                }
            }
            finally
            {
                // From here on, each language change relocalizes the form and reloads the news.
                programStarting = false;
            }
        }

        /// <summary>
        /// Compares versions between current and latest (available from the net).
        /// Versions are expected to follow major.minor.fix (e.g. 1.1.9). 
        /// </summary>
        /// <param name="currentVersion">Version of the game reported by the patcher.</param>
        /// <param name="latestVersion">Version of the game reported by the Internet server.</param>
        /// <returns>True if a newer version is available.</returns>
        private bool IsNewerVersionAvailable(string currentVersion, string latestVersion)
        {
            // The "?.?.?" placeholder on either side means a version is unknown, so no update is
            // offered.
            if (currentVersion == "?.?.?") return false;
            if (latestVersion == "?.?.?") return false;

            try
            {
                // Parts are compared as integers from left to right, up to the shorter length. For
                // example, "1.3.2" against "1.4" stops at 3 < 4 and returns true, while "1.10"
                // against "1.9" returns false since 10 > 9.
                string[] curr = currentVersion.Split('.');
                string[] lat  = latestVersion .Split('.');
                int minParts = curr.Length < lat.Length ? curr.Length : lat.Length;
                for (int i = 0; i < minParts; i++)
                {
                    if (int.Parse(curr[i]) < int.Parse(lat[i]))
                        return true;
                    else if (int.Parse(curr[i]) > int.Parse(lat[i]))
                        return false;
                }
                // If all common parts are equal, the longer string counts as newer: "1.3" against
                // "1.3.1" returns true, and "1.3.1" against "1.3" returns false.
                if (curr.Length < lat.Length)
                    return true;
                else if (curr.Length > lat.Length)
                    return false;
            }
            catch
            {
                // A non-numeric part such as "1.3b" makes int.Parse throw, and the comparison then
                // reports no newer version.
                return false;
            }

            // falling through if versions are identical
			return false;
        }

        /// <summary>
        /// Launches worker thread for downloading news.
        /// </summary>
        private void LoadOnlineContent()
        {
            // The loading message is written first, so a language change clears the old news at
            // once even when a running download is left to finish.
            DisplayHTMLContent(Locale.GetString("ONLINE_CONTENT_LOADING", Config.Language));

            // a download still running shows its news when done
            if (DownloadOnlineContentWorker.IsBusy)
                return;
            DownloadOnlineContentWorker.WorkerSupportsCancellation = true;
            // Removing before adding keeps exactly one subscription of each handler, since this
            // method runs at startup and after every language change. Removing a handler that is
            // not attached does nothing.
            DownloadOnlineContentWorker.DoWork -= new DoWorkEventHandler(DownloadOnlineContentWorker_DoWork);
            DownloadOnlineContentWorker.DoWork += new DoWorkEventHandler(DownloadOnlineContentWorker_DoWork);
            DownloadOnlineContentWorker.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(DownloadOnlineContentWorker_RunWorkerCompleted);
            DownloadOnlineContentWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(DownloadOnlineContentWorker_RunWorkerCompleted);
            // The downloaded text reaches DownloadOnlineContentWorker_RunWorkerCompleted as
            // e.Result and is inserted unchanged into the news page by DisplayHTMLContent.
            DownloadOnlineContentWorker.RunWorkerAsync(Locale.GetString("REMOTE_PATH", 0)); // arg is always the first element in list
        }

        /// <summary>
        /// Callback for when GetLatestVersionWorker finishes downloading version information from remote server.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Event data.</param>
        private void GetLatestVersionWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Cancelled is true when DoWork set e.Cancel after a failed download. That path resets
            // the label to the placeholder and keeps the update button disabled.
            if (!e.Cancelled)
            {
                try
                {
                    // The reply is split at spaces: the first token is the version and the second
                    // the patch link. For example, a reply of version, space, link sets
                    // latestVersion to the version text. A reply with fewer than two tokens throws
                    // on the index and lands in the catch.
                    latestVersion = ((string)e.Result).Split(' ')[0];
                    latestPatchURL = new Uri(((string)e.Result).Split(' ')[1]);
                    // Only an absolute http or https link is accepted. Anything else is handled as
                    // a malformed reply, which disables the update button.
                    if (!IsWebLink(latestPatchURL))
                        throw new UriFormatException();
                    labelLatVer.Text = latestVersion;
                    tipLatestVersion.Active = false;
                    buttonUpdate.Enabled = IsNewerVersionAvailable(currentVersion, latestVersion);

                    if (latestVersion == "?.?.?")
                        Locale.LocalizeTooltip(tipLatestVersion , "tipLatestVersion"  , labelLatVer     , labelLatestGameVersion ,false, Config.Language);
                    else
                        tipLatestVersion.Active = false;
                }
                catch
                {
                    // Any parse failure resets the displayed version and re-enables the tooltip
                    // that explains the unknown value.
                    latestVersion = "?.?.?";
                    labelLatVer.Text = latestVersion;
                    tipLatestVersion.Active = true;
                    buttonUpdate.Enabled = false;
                }
            }
            else
            {
                latestVersion = "?.?.?";
                labelLatVer.Text = latestVersion;
                tipLatestVersion.Active = true;
                buttonUpdate.Enabled = false;
            }
        }

        /// <summary>
        /// Function for worker thread to download latest version information from remote server (specified in settings.cfg).
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Event data.</param>
        private void GetLatestVersionWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on a thread-pool thread. The timer is created with due time 0 and no period, so
            // it calls DownloadTimeout once with this worker. The timer field is shared with the
            // news worker.
            timer = new System.Threading.Timer(DownloadTimeout, GetLatestVersionWorker, 0, Timeout.Infinite);
            WebClient client = new WebClient();
            client.Encoding = Encoding.UTF8;
            try
            {
                // e.Result receives the raw reply text; parsing waits for the completion handler
                // on the UI thread.
                e.Result = client.DownloadString(new Uri((string)e.Argument));
            }
            catch
            {
                // Setting e.Cancel makes RunWorkerCompleted report Cancelled, which is how a
                // download failure reaches the completion handler.
                e.Cancel = true;
                latestVersion = "?.?.?";
            }
        }

        /// <summary>
        /// Callback to implement dependency between the Windowed and Fullscreen radio buttins.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Event data.</param>
        private void radioWindowed_CheckedChanged(object sender, EventArgs e)
        {
            // When windowed mode is unavailable, a click on it is undone by checking fullscreen
            // instead.
            if (!windowedModeAvailable)
            {
                radioFullscreen.Checked = true;
            }
            else
            {
                // The fullscreen resolution combo and the custom width and height fields are
                // enabled in turn, according to the windowed choice.
                comboResolution.Enabled = !radioWindowed.Checked;
                labelResolution.Enabled = !radioWindowed.Checked;
                labelResolution2.Enabled = radioWindowed.Checked;
                updownWidth.Enabled = radioWindowed.Checked;
                updownHeight.Enabled = radioWindowed.Checked;
                labelX.Enabled = radioWindowed.Checked;
            }
        }

        /// <summary>
        /// Mirrors the enable logic of radioWindowed_CheckedChanged, so the widgets are right
        /// whichever radio button raises the change.
        /// </summary>
        private void radioFullscreen_CheckedChanged(object sender, EventArgs e)
        {
            comboResolution.Enabled = !radioWindowed.Checked;
            labelResolution.Enabled = !radioWindowed.Checked;
            labelResolution2.Enabled = radioWindowed.Checked;
            updownWidth.Enabled = radioWindowed.Checked;
            updownHeight.Enabled = radioWindowed.Checked;
            labelX.Enabled = radioWindowed.Checked;
        }

        /// <summary>
        /// Shows news from the remote server.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Event data.</param>
        private void DownloadOnlineContentWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // A successful download is shown as received. A failure shows the
            // ONLINE_CONTENT_FAILED text in the current language.
            if (!e.Cancelled)
            {
                DisplayHTMLContent((string)e.Result);
            }
            else
            {
                DisplayHTMLContent(Locale.GetString("ONLINE_CONTENT_FAILED", Config.Language));
            }
        }

        /// <summary>
        /// Worker thread for downloading news from the remote server.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Event data.</param>
        private void DownloadOnlineContentWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Same one-shot timer setup as the version worker; creating it here replaces the
            // shared timer field.
            timer = new System.Threading.Timer(DownloadTimeout, DownloadOnlineContentWorker, 0, Timeout.Infinite);
            WebClient client = new WebClient();
            client.Encoding = Encoding.UTF8;
            try
            {
                // The address is the REMOTE_PATH string passed by LoadOnlineContent. An invalid
                // URI or any network error ends in the catch.
                e.Result = client.DownloadString(new Uri((string)e.Argument));
            }
            catch
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Cancels a worker subprocess after a fixed period of time.
        /// Used to prevent hangs due to slow download speeds.
        /// </summary>
        /// <param name="bwWorker">Background worker thread.</param>
        private static void DownloadTimeout(object bwWorker)
        {
            // CancelAsync only sets the worker's cancellation request, and it requires
            // WorkerSupportsCancellation, which both workers set before starting. The IsBusy check
            // skips workers that have already finished.
            if( (bwWorker as BackgroundWorker).IsBusy)
                (bwWorker as BackgroundWorker).CancelAsync();
        }

        /// <summary>
        /// Displays basic HTML code in the news window.
        /// </summary>
        /// <param name="html">Blob of HTML code.</param>
        public void DisplayHTMLContent(string html)
        {
            // A new WebBrowser has no document until it navigates, so about:blank is loaded first;
            // htmlLinks_Navigating lets that address through.
            if (htmlLinks.Document == null)
                htmlLinks.Navigate("about:blank");

            // OpenNew(false) discards the previous content, so each call replaces the whole news
            // page rather than appending to it.
            htmlLinks.Document.OpenNew(false);

            // Ugly HTML code follows
            // Basically it just displays anything you pass, with a few styles
            string HTMLMessage = "<html><head><style type=\"text/css\">p {font-family: "+System.Drawing.SystemFonts.DefaultFont.FontFamily.Name+"; font-size:8.25pt; margin-top: -10; padding-top: -10;}li {font-family: "+System.Drawing.SystemFonts.DefaultFont.FontFamily.Name+"; font-size:8.25pt; margin-top: -15; padding-top: -10; margin-left:-5}</style></head><body>"
                + html
                + "</body></html>";
            // The caller's HTML is placed unchanged inside the body. Paragraphs and list items are
            // styled with the system default font at 8.25pt.
            htmlLinks.Document.Write(HTMLMessage);
        }

        /// <summary>
        /// Callback to emulate a proper width field, i.e. one that will not allow odd values.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Event data.</param>
        private void updownWidth_ValueChanged(object sender, EventArgs e)
        {
            // An odd value is raised by one, e.g. 1025 becomes 1026. Setting Value raises this
            // handler again, but the new value is even, so it stops there. The maximum of 4800 is
            // even, so the increment never passes the limit.
            if (updownWidth.Value % 2 != 0)
                updownWidth.Value++;
        }

        /// <summary>
        /// Callback to emulate a proper height field, i.e. one that will not allow odd values.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Event data.</param>
        private void updownHeight_ValueChanged(object sender, EventArgs e)
        {
            // Same rule for height: 769 becomes 770, and the even maximum of 3600 keeps the result
            // in range.
            if (updownHeight.Value % 2 != 0)
                updownHeight.Value++;
        }

        /// <summary>
        /// Save the GUI as a consistent settings preset.
        /// </summary>
        private void SaveSettings()
        {
            // Preset 6 is written on every save, whatever the widgets show.
            Config.ResolutionPreset = 6; // Custom resolution
            // Fullscreen takes the size from the selected combo text, e.g. "1280x1024" gives 1280
            // and 1024. Windowed takes the two numeric fields.
            if (radioFullscreen.Checked)
            {
                Config.Windowed = false;
                Config.ResolutionX = int.Parse(comboResolution.SelectedItem.ToString().Split('x')[0]);
                Config.ResolutionY = int.Parse(comboResolution.SelectedItem.ToString().Split('x')[1]);
            }
            else
            {
                Config.Windowed = true;
                Config.ResolutionX = (int)updownWidth.Value;
                Config.ResolutionY = (int)updownHeight.Value;
            }
            // The combo position is translated to its index in allLanguages before storing, since
            // the combo may hold fewer languages.
            Config.Language       = (byte)FindLanguageIndexInAllLanguages(comboLanguage.SelectedIndex);
            Config.Music          = checkMusic.Checked;
            Config.PlayMovie      = checkPlayMovie.Checked;
            Config.Sounds         = checkSounds.Checked;
            Config.Sprites        = checkSprites.Checked;
            Config.CountrySpecificGfx = checkCountrySpecificModels.Checked;
            // Combo index 0 is the localized "no mod" entry and is stored as an empty name. Any
            // other entry stores the mod folder name.
            Config.Mod            = comboMod.SelectedIndex == 0 ? "" : comboMod.SelectedItem.ToString();
            // Because the preset was set to 6 above, the first test always holds, so the
            // map-refresh flag is set for any resolution other than exactly 1024x768.
            if (Config.ResolutionPreset != 0 && (Config.ResolutionX != MIN_RES_X || Config.ResolutionY != MIN_RES_Y))
                Config.AlwaysRefreshMap = true; // Force country map redraw
            else
                Config.AlwaysRefreshMap = false;
            try
            {
                // Only NonCriticalError is handled. The user may carry on without a saved config,
                // or answer No to quit.
                Config.Save(Path.Combine(launcherDir, CONFIG_FILE));
            }
            catch (NonCriticalError)
            {
                if (MessageBox.Show(Locale.GetString("ERROR_WRITING_CONFIG", Config.Language),
                    Locale.GetString("ERROR", Config.Language), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                    Application.Exit();
            }
        }

        /// <summary>
        /// Callback to launch the game.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Event data.</param>
        private void buttonLaunch_Click(object sender, EventArgs e)
        {
            // Settings are written before the game starts, so the game reads the current choices.
            SaveSettings();

            try
            {
                // The game is started by full path from the launcher directory. If it cannot be
                // started, the launcher stays open instead of exiting.
                Process.Start(Path.Combine(launcherDir, EXE_NAME));
            }
            catch
            {
                MessageBox.Show(Locale.GetString("EXE_NOT_FOUND", Config.Language),
                    Locale.GetString("CRITICAL_ERROR", Config.Language), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            Application.Exit();
        }

        /// <summary>
        /// Callback to reset all settings to default values.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Event data.</param>
        private void buttonDefault_Click(object sender, EventArgs e)
        {
            // Resets to fullscreen, the detected language and resolution, all feature checkboxes
            // on and no mod. Nothing is written to disk until Launch or Update.
            radioFullscreen.Checked = true;
            Config.Language = Locale.DetectLanguage();
            Config.DetectResolution(availableResolutions);
            // The combo starts at index 0 and then moves to the detected size if it is listed. The
            // same size goes into the custom width and height fields.
            comboResolution.SelectedIndex = 0;
            for (int i = 0; i < comboResolution.Items.Count; i++)
            {
                if (Config.ResolutionX + "x" + Config.ResolutionY == comboResolution.Items[i].ToString())
                {
                    comboResolution.SelectedIndex = i;
                    break;
                }
            }
            updownWidth.Value = Config.ResolutionX;
            updownHeight.Value = Config.ResolutionY;
            // Changing the language selection raises comboLanguage_SelectedIndexChanged, which
            // relocalizes the form since startup is over.
            comboLanguage.SelectedIndex = FindLanguageIndexInVisibleLanguages(Config.Language);
            checkMusic.Checked = true;
            checkPlayMovie.Checked = true;
            checkSounds.Checked = true;
            checkSprites.Checked = true;
            checkCountrySpecificModels.Checked = true;
            comboMod.SelectedIndex = 0;
        }

        /// <summary>
        /// Callback to change interface language to selection.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Event data.</param>
        private void comboLanguage_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Config.Language is updated even during startup. Relocalizing and reloading the news
            // wait until programStarting is cleared at the end of Main_Load.
            Config.Language = (byte)FindLanguageIndexInAllLanguages(comboLanguage.SelectedIndex);
            if (!programStarting)
            {
                // Mirrors the localization block of Main_Load, so a tooltip added there needs the
                // same call here.
                Locale.LocalizeInterface(this, Config.Language);
                Locale.LocalizeTooltip(tipFullscreen     , "tipFullscreen"     , radioFullscreen , radioFullscreen , true, Config.Language);
                Locale.LocalizeTooltip(tipWindowed       , windowedModeAvailable ? "tipWindowed2" : "tipWindowed", radioWindowed, radioWindowed, windowedModeAvailable, Config.Language);
                Locale.LocalizeTooltip(tipLanguage       , "tipLanguage"       , comboLanguage   , labelLanguage   , true, Config.Language);
                Locale.LocalizeTooltip(tipMusic          , "tipMusic"          , checkMusic      , checkMusic      , true, Config.Language);
                Locale.LocalizeTooltip(tipPlayMovie      , "tipPlayMovie"      , checkPlayMovie  , checkPlayMovie  , true, Config.Language);
                Locale.LocalizeTooltip(tipSounds         , "tipSounds"         , checkSounds     , checkSounds     , true, Config.Language);
                Locale.LocalizeTooltip(tipSprites        , "tipSprites"        , checkSprites    , checkSprites    , true, Config.Language);
                Locale.LocalizeTooltip(tipCountrySpecificModels, "tipCountrySpecificModels", checkCountrySpecificModels, checkCountrySpecificModels, true, Config.Language);
                Locale.LocalizeTooltip(tipMod            , "tipMod"            , comboMod        , groupMod        , true, Config.Language);
                if (currentVersion == "?.?.?")
                    Locale.LocalizeTooltip(tipCurrentVersion , "tipCurrentVersion" , labelCurVer     , labelCurrentGameVersion,false, Config.Language);
                else
                    tipCurrentVersion.Active = false;
                if (latestVersion == "?.?.?")
                    Locale.LocalizeTooltip(tipLatestVersion  , "tipLatestVersion"  , labelLatVer     , labelLatestGameVersion ,false, Config.Language);
                else
                    tipLatestVersion.Active = false;
                if (comboMod.Items.Count > 0)
                    comboMod.Items[0] = Locale.GetString("NO_MOD", Config.Language);
                // Restarts the news download for the new language, unless one is still running.
                LoadOnlineContent();
            }
        }

        /// <summary>
        /// Callback to handle hyperlinks within the news report.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Event data.</param>
        private void htmlLinks_Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {
			// Why? : If the WebBrowser's Document object is already loaded with the HTML content when it
            // fires the Navigation event, and you are handling the Navigate event externally (for example to pass
            // the moniker to an external url to Internet Explorer in a seperate window, with the Process.Start method),
            // then you may find that you get an endless loop of Navigation events as the WebBrowser generates
            // one for each link within the loaded HTML document.
            if (e.Url.ToString() != "about:blank")
            {
            // Handle the event externally, in this case pass it to Internet Explorer with Process.Start
            if (IsWebLink(e.Url))
                Process.Start (e.Url.ToString());
            // Cancel this event so we don't get the tabular endless cycle of events inside the WebBrowser
            e.Cancel = true;
            }
            else
            {
            // Content is being initially page loaded, so don't cancel the event
            e.Cancel = false;
            }
        }

		/// <summary>
        /// Saves the settings and opens the download of the latest patch.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Event data.</param>
		private void buttonUpdate_Click(object sender, EventArgs e)
        {
			// Nothing is saved or opened unless the user confirms.
			if (MessageBox.Show(Locale.GetString("UPDATE", Config.Language), buttonUpdate.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
            {
				// Settings are saved first, because the launcher exits once the patch link has
				// been handed to the system.
				SaveSettings();
                try
                {
					// The link was checked for http or https when the version reply was parsed. A
					// null link or a failing Process.Start ends in the catch, and the launcher
					// stays open.
					Process.Start(latestPatchURL.ToString());
                    Application.Exit();	
                }
                catch
                {
					// The failure text is stored as HTML for the news pane, so its paragraph tags
					// are removed before it goes into a plain message box.
					MessageBox.Show(Locale.GetString("ONLINE_CONTENT_FAILED", Config.Language).Replace("<p>", "").Replace("</p>", ""), Locale.GetString("ERROR", Config.Language), MessageBoxButtons.OK, MessageBoxIcon.Warning); 
                }						
            }
		}

        #endregion

        /// <summary>
        /// Tells whether a link is an absolute http or https address.
        /// </summary>
        /// <param name="url">Link to check.</param>
        /// <returns>True for http and https links.</returns>
        private static bool IsWebLink(Uri url)
        {
            // Relative links and schemes such as file or mailto return false, and null also
            // returns false instead of throwing.
            return url != null && url.IsAbsoluteUri
                && (url.Scheme == Uri.UriSchemeHttp || url.Scheme == Uri.UriSchemeHttps);
        }

        /// <summary>
        /// Retrieves the embedded bitmap from an icon.
        /// </summary>
        /// <param name="icon">Icon with a bitmap.</param>
        /// <returns>The raw bitmap.</returns>
        public Bitmap GetBitmap(Icon icon)
        {
            // The bitmap matches the icon's size and belongs to the caller, who must dispose it.
            // The Graphics object used for drawing is disposed here.
            Bitmap bitmap = new Bitmap(icon.Width, icon.Height);
            Graphics g = Graphics.FromImage(bitmap);
            g.DrawIcon(icon, 0, 0);
            g.Dispose();
            return bitmap;
        }

        /// <summary>
        /// Shows the selected mod's icon next to the mod combo and narrows the combo from 243 to
        /// 205 pixels to make room. Choosing "no mod", or a mod with no loadable icon, restores the
        /// full width.
        /// </summary>
        private void comboMod_SelectedIndexChanged(object sender, EventArgs e)
        {
            if(comboMod.SelectedIndex == 0)
            {
                // "No Mod" selected
                // clear mod info
                pictureModIcon.Image = null;
                comboMod.Width = 243;
                return;
            }
            // Candidates are tried in this order and the first existing file wins; for example, a
            // folder with both icon.png and icon.ico shows the PNG.
            string[] imageFiles = {"icon.bmp",  "icon.jpg", "icon.jpeg", "icon.png", "icon.gif", "icon.ico"};
            for(int i = 0; i < imageFiles.Length; i++)
            {
                // The path is built as launcher directory, then Moddir, then the mod folder name,
                // then the candidate file name.
                string imagefile = Path.Combine(Path.Combine(launcherDir, Config.Moddir),
                        Path.Combine(comboMod.Items[comboMod.SelectedIndex].ToString(), imageFiles[i])); 
                try
                {
                    if (File.Exists(imagefile))
                    {
                        comboMod.Width = 205;
                        if (imagefile.EndsWith(".ico", StringComparison.InvariantCultureIgnoreCase))
                        {
                            // Workaround because Image can't load icons and
                            // Bitmap can't handle icons with color depth 24 and above
                            using (Icon icon = new Icon(imagefile))
                                pictureModIcon.Image = icon.ToBitmap();
                        }
                        else
                        {
                            pictureModIcon.Load(imagefile);
                        }
                        return;
                    }
                }
                catch
                {
                    // A file that exists but fails to load clears the icon, and the loop moves on
                    // to the next candidate name.
                    pictureModIcon.Image = null;
                    comboMod.Width = 243;
                }
            }
            // Image not found
            pictureModIcon.Image = null;
            comboMod.Width = 243;
        }

        /// <summary>
        /// Returns the position of the selected language in the globally visible language array.
        /// </summary>
        /// <param name="listIndex">Index of the selected language in the Combobox array.</param>
        /// <returns>Position in the global languages array.</returns>
        private int FindLanguageIndexInAllLanguages(int listIndex)
        {
            // Maps a combo position to an index in allLanguages by comparing names. For example,
            // with combo items A, C and allLanguages A, B, C, position 1 gives 2. A name with no
            // match gives 0.
            for (int i = 0; i < allLanguages.Length; i++)
                if (comboLanguage.Items[listIndex].ToString() == allLanguages[i])
                    return i;
            return 0;
        }

        /// <summary>
        /// Returns the position of the selected language in the Combobox.
        /// </summary>
        /// <param name="languageIndex">Index of the selected language in the global languages array.</param>
        /// <returns>Position in the Combobox array.</returns>
        private int FindLanguageIndexInVisibleLanguages(int languageIndex)
        {
            // The reverse lookup: with the same lists, index 2 gives position 1, and a language
            // not shown in the combo gives 0. An index past the end of allLanguages throws, which
            // Main_Load catches.
            for (int i = 0; i < comboLanguage.Items.Count; i++)
                if (comboLanguage.Items[i].ToString() == allLanguages[languageIndex])
                    return i;
            return 0;
        }

        /// <summary>
        /// Orders resolutions by width, then by height.
        /// </summary>
        public class PointComparer : IComparer<Point>
        {
            /// <summary>
            /// Returns a negative, zero or positive value. For example, 1280x800 sorts before
            /// 1280x1024, and 1024x768 sorts before both.
            /// </summary>
            public int Compare(Point x, Point y)
            {
                if (x.X != y.X)
                    return x.X.CompareTo(y.X);
                return x.Y.CompareTo(y.Y);
            }
        }

        /// <summary>
        /// Device mode structure used by EnumDisplaySettings.
        /// See http://pinvoke.net/default.aspx/user32/EnumDisplaySettings.html
        /// </summary>
        public struct DEVMODE
        {
            /// <summary>
            /// The fields below must keep this order and these types, since the structure is
            /// marshaled sequentially into the native display-mode layout. dmSize tells the API how
            /// many bytes it was given.
            /// </summary>
            private const int CCHDEVICENAME = 32;
            private const int CCHFORMNAME = 32;

            /// <summary>
            /// The device and form names are fixed 32-character buffers inside the structure, not
            /// pointers.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = CCHDEVICENAME)]
            public string dmDeviceName;
            public short dmSpecVersion;
            public short dmDriverVersion;
            public short dmSize;
            public short dmDriverExtra;
            public int dmFields;
            public int dmPositionX;
            public int dmPositionY;
            public ScreenOrientation dmDisplayOrientation;
            public int dmDisplayFixedOutput;
            public short dmColor;
            public short dmDuplex;
            public short dmYResolution;
            public short dmTTOption;
            public short dmCollate;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = CCHFORMNAME)]
            public string dmFormName;
            public short dmLogPixels;
            /// <summary>
            /// Main_Load reads only dmBitsPerPel, dmPelsWidth and dmPelsHeight from each enumerated
            /// mode.
            /// </summary>
            public int dmBitsPerPel;
            public int dmPelsWidth;
            public int dmPelsHeight;
            public int dmDisplayFlags;
            public int dmDisplayFrequency;
            public int dmICMMethod;
            public int dmICMIntent;
            public int dmMediaType;
            public int dmDitherType;
            public int dmReserved1;
            public int dmReserved2;
            public int dmPanningWidth;
            public int dmPanningHeight;
        }
    }
}
