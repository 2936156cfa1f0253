/*
 * Drives the real launcher window end to end on a UI thread, each test in a new temporary folder.
 * That folder holds a server folder reached through file URIs, the built launcher.csv with its
 * news address pointed there, two mods, the game exe from the stub build and a registry key with
 * the installed version. Run shows the form, answers message boxes from a timer, waits for both
 * background workers and hands the form to the test's steps. Results are read from widgets, from
 * private fields through reflection, from the saved settings.cfg and from the log the game writes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Darkest_Hour_Launcher;
using Microsoft.Win32;
using Xunit;

namespace Launcher.Tests
{
    /// <summary>
    /// Runs the launcher window as Program does, in a launcher folder that each test prepares.
    /// The test host's exe lies in the SDK here, so the form's launcherDir is pointed at that
    /// folder before it loads. Needs the stand-in environment of stubs/env.
    /// </summary>
    public class MainTests : IDisposable
    {
        /// <summary>
        /// The test output folder supplies the built config/launcher.csv, and the built game exe is
        /// found four levels above it.
        /// </summary>
        static readonly string output = AppDomain.CurrentDomain.BaseDirectory;
        const string RegistryKey = @"Software\LauncherTests";
        /// <summary>
        /// Entries are width x height x bits. The filtering test expects exactly 1024x768,
        /// 1280x1024 and 1600x1200 from this list. The repeated 1024x768x16 and both 1280x1024
        /// entries each give one item, while 800x600, 1280x720 and 5120x2880 are left out.
        /// </summary>
        const string Modes = "1600x1200x16 800x600x16 1024x768x16 1280x1024x32 1280x720x16 1024x768x16 5120x2880x16 1280x1024x16";

        /// <summary>
        /// A random name under the temp path gives each test its own folder, and Dispose deletes it
        /// recursively.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        readonly string server;
        readonly string csv;
        readonly string exe;
        readonly Localization locale;
        readonly List<string> messages = new List<string>();
        readonly Queue<DialogResult> answers = new Queue<DialogResult>();
        bool closed;

        public MainTests()
        {
            server = Path.Combine(dir, "server");
            csv = Path.Combine(dir, "config", "launcher.csv");
            // The file name comes from Main's private static EXE_NAME, so the copied game sits
            // exactly where the launcher looks for it.
            exe = Path.Combine(dir, (string)typeof(Main).GetField("EXE_NAME", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null));
            Directory.CreateDirectory(server);
            Directory.CreateDirectory(Path.Combine(dir, "config"));
            // The latest version and the patch address, separated by a space. The version test
            // compares this 1.05 with the registry's 1.03.
            File.WriteAllText(Path.Combine(server, "version.txt"), "1.05 http://127.0.0.1:1/patch.exe");
            File.WriteAllText(Path.Combine(server, "news.html"), "<p>Fresh <b>news</b></p>");
            // Pointing the news address at a file URI for the local news.html lets the news load
            // with no network.
            File.WriteAllText(csv, File.ReadAllText(Path.Combine(output, "config", "launcher.csv"))
                .Replace("http://patches.example/news.html", new Uri(Path.Combine(server, "news.html")).ToString()));
            locale = new Localization(csv);
            Directory.CreateDirectory(Path.Combine(dir, "Mods", "Beta"));
            Directory.CreateDirectory(Path.Combine(dir, "Mods", "Alpha"));
            // Only Alpha gets an icon, and the mod test expects a null image for Beta.
            using (Bitmap icon = new Bitmap(8, 8))
                icon.Save(Path.Combine(dir, "Mods", "Alpha", "icon.png"), ImageFormat.Png);
            File.Copy(Path.Combine(output, "..", "..", "..", "..", "stubs", "bin", "game.exe"), exe);
            // This is the installed version, read from the key that WriteSettings puts into
            // RegistryPath.
            Registry.CurrentUser.CreateSubKey(RegistryKey).SetValue("Version", "1.03");
            // Environment variables are process-wide, so each test's constructor resets both after
            // a test that changed them.
            Environment.SetEnvironmentVariable("DISPLAY_STUB_BPP", "16");
            Environment.SetEnvironmentVariable("DISPLAY_STUB_MODES", Modes);
            // A settings file is written up front, so the launcher starts without the
            // missing-settings question unless a test deletes it.
            WriteSettings(null);
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
            // Passing false suppresses the exception for a missing key, as after the version test
            // has already deleted it.
            Registry.CurrentUser.DeleteSubKeyTree(RegistryKey, false);
        }

        /// <summary>
        /// Starts from new Settings for the test folder, points Server at the local version.txt and
        /// RegistryPath at the test key. It then applies the caller's changes and saves the result
        /// as settings.cfg.
        /// </summary>
        void WriteSettings(Action<Settings> change)
        {
            Settings config = new Settings(dir);
            config.Server = new Uri(Path.Combine(server, "version.txt")).ToString();
            config.RegistryPath = @"HKEY_CURRENT_USER\" + RegistryKey;
            if (change != null)
                change(config);
            config.Save(Path.Combine(dir, "settings.cfg"));
        }

        /// <summary>
        /// Returns the option values in file order, with each line's '#' comment cut off, the same
        /// way the game logs them.
        /// </summary>
        string[] SavedValues()
        {
            return File.ReadAllLines(Path.Combine(dir, "settings.cfg")).Select(l => l.Split('#')[0].Trim()).ToArray();
        }

        /// <summary>
        /// Searches the whole control tree by Name and takes the first match. An unknown name
        /// throws IndexOutOfRangeException.
        /// </summary>
        static T Find<T>(Main form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true)[0];
        }

        static T Field<T>(Main form, string name)
        {
            return (T)typeof(Main).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        /// <summary>
        /// Creates and shows the launcher on the UI thread with the given culture, answers each
        /// message box with the next answer (OK when none is left) and records its text; once
        /// the window is open and its downloads are done, runs the steps and closes it. Without
        /// steps, the launcher is expected to close by itself.
        /// </summary>
        void Run(Action<Main> steps, string culture = "en-US")
        {
            UiThread.Run(() =>
            {
                // The culture is set inside the UI thread's delegate because culture is per
                // thread, and the launcher's language detection reads it there.
                Thread.CurrentThread.CurrentCulture = new CultureInfo(culture);
                using (System.Windows.Forms.Timer answerer = new System.Windows.Forms.Timer())
                {
                    // The timer ticks through whatever message loop is running, including a modal
                    // box's own loop. So it can answer boxes shown while the form loads or while
                    // the steps run.
                    answerer.Interval = 50;
                    answerer.Tick += delegate
                    {
                        // The open forms are copied to an array first, so the loop does not depend
                        // on OpenForms staying unchanged while boxes close.
                        foreach (Form box in Application.OpenForms.Cast<Form>().ToArray())
                            if (box.GetType().Name == "MessageBoxForm" && box.Visible && box.DialogResult == DialogResult.None)
                            {
                                // DialogResult None marks a box not yet answered, so each box's
                                // text is recorded once even if it stays visible across ticks.
                                messages.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
                                // Setting DialogResult closes the modal box with that answer. With
                                // the queue empty, OK is used.
                                box.DialogResult = answers.Count > 0 ? answers.Dequeue() : DialogResult.OK;
                            }
                    };
                    answerer.Start();
                    Main form = new Main();
                    typeof(Main).GetField("launcherDir", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, dir);
                    try
                    {
                        form.Show();
                        if (steps != null)
                        {
                            // A launcher that closes itself while loading leaves a disposed form.
                            // That fails a test with steps; tests without steps expect it and
                            // check closed.
                            Assert.False(form.IsDisposed, "the launcher closed");
                            // Both the version check and the news download must finish before the
                            // steps run. WaitFor pumps messages so the workers' completion
                            // handlers can update the widgets.
                            WaitFor(() => !Field<BackgroundWorker>(form, "GetLatestVersionWorker").IsBusy
                                && !Field<BackgroundWorker>(form, "DownloadOnlineContentWorker").IsBusy);
                            steps(form);
                        }
                    }
                    finally
                    {
                        // closed is captured before Dispose closes the form anyway, so it tells
                        // whether the launcher closed itself. DoEvents then handles messages left
                        // from closing.
                        closed = form.IsDisposed;
                        form.Dispose();
                        Application.DoEvents();
                    }
                }
            });
        }

        /// <summary>
        /// Polls up to 400 times at 25 ms, about ten seconds, pumping messages between checks. It
        /// then asserts once more, so a timeout fails the test.
        /// </summary>
        static void WaitFor(Func<bool> condition)
        {
            for (int i = 0; i < 400 && !condition(); i++)
            {
                Application.DoEvents();
                Thread.Sleep(25);
            }
            Assert.True(condition(), "timed out");
        }

        [Fact]
        public void StartShowsTheSettingsFileInTheWidgets()
        {
            // Language 1 is expected to appear as Français. Because Windowed is set, 1280x1024
            // goes into the width and height boxes. Sounds keeps its Settings default, which is
            // expected to be on.
            WriteSettings(c => { c.Language = 1; c.Windowed = true; c.ResolutionX = 1280; c.ResolutionY = 1024;
                c.Music = false; c.PlayMovie = false; c.Sprites = false; c.Mod = "Beta"; });
            Run(form =>
            {
                Assert.Equal("Français", Find<ComboBox>(form, "comboLanguage").SelectedItem);
                Assert.True(Find<RadioButton>(form, "radioWindowed").Checked);
                Assert.Equal(1280, Find<NumericUpDown>(form, "updownWidth").Value);
                Assert.Equal(1024, Find<NumericUpDown>(form, "updownHeight").Value);
                Assert.False(Find<CheckBox>(form, "checkMusic").Checked);
                Assert.False(Find<CheckBox>(form, "checkPlayMovie").Checked);
                Assert.True(Find<CheckBox>(form, "checkSounds").Checked);
                Assert.False(Find<CheckBox>(form, "checkSprites").Checked);
                Assert.Equal("Beta", Find<ComboBox>(form, "comboMod").SelectedItem);
            });
            // With the settings, the exe and the texts all present, no message box should appear.
            Assert.Empty(messages);
        }

        [Fact]
        public void StartStopsWithoutTheGameExeOrTheTexts()
        {
            // Without the game exe, the English EXE_NOT_FOUND text is expected and the launcher
            // closes itself.
            File.Delete(exe);
            Run(null);
            Assert.Equal(new[] { locale.GetString("EXE_NOT_FOUND", 0) }, messages);
            Assert.True(closed);

            // Without the csv no localized text is available, so the expected message is a plain
            // text that names the missing file.
            File.Delete(csv);
            messages.Clear();
            Run(null);
            Assert.StartsWith("Localization file 'launcher.csv' not found", Assert.Single(messages));
            Assert.True(closed);
        }

        [Fact]
        public void MissingSettingsAskAndYesGivesTheDefaultsInTheDetectedLanguage()
        {
            // The NO_CONFIG_FILE_FOUND question is expected in English, column 0, even under
            // fr-FR. Yes gives the defaults: the detected language, full screen, the screen's
            // resolution, music on and no mod.
            File.Delete(Path.Combine(dir, "settings.cfg"));
            answers.Enqueue(DialogResult.Yes);
            Run(form =>
            {
                Assert.Equal("Français", Find<ComboBox>(form, "comboLanguage").SelectedItem);
                Assert.True(Find<RadioButton>(form, "radioFullscreen").Checked);
                // the screen of stubs/env's Xvfb, one of the modes
                Assert.Equal("1280x1024", Find<ComboBox>(form, "comboResolution").SelectedItem);
                Assert.True(Find<CheckBox>(form, "checkMusic").Checked);
                Assert.Equal(0, Find<ComboBox>(form, "comboMod").SelectedIndex);
            }, "fr-FR");
            Assert.Equal(locale.GetString("NO_CONFIG_FILE_FOUND", 0), messages[0]);

            messages.Clear();
            // No is expected to close the launcher after that single question.
            answers.Enqueue(DialogResult.No);
            Run(null);
            Assert.Single(messages);
            Assert.True(closed);
        }

        [Fact]
        public void DisplayModesAreFilteredSortedAndWindowedNeedsA16BitDesktop()
        {
            Run(form =>
            {
                Assert.Equal(new object[] { "1024x768", "1280x1024", "1600x1200" },
                    Find<ComboBox>(form, "comboResolution").Items.Cast<object>().ToArray());
                // With a 16-bit desktop, windowed mode stays selected and the 16bpp notice stays
                // hidden.
                Find<RadioButton>(form, "radioWindowed").Checked = true;
                Assert.True(Find<RadioButton>(form, "radioWindowed").Checked);
                Assert.False(Find<Label>(form, "labelDesktop16bpp").Visible);
            });

            // With a 32-bit desktop, choosing windowed is expected to snap back to full screen and
            // show the notice.
            Environment.SetEnvironmentVariable("DISPLAY_STUB_BPP", "32");
            Run(form =>
            {
                Find<RadioButton>(form, "radioWindowed").Checked = true;
                Assert.True(Find<RadioButton>(form, "radioFullscreen").Checked);
                Assert.True(Find<Label>(form, "labelDesktop16bpp").Visible);
            });

            // The depth is still 32 here. Only 1024x768x32 is of a usable size; it is still
            // listed, and NO_SUPPORTED_RESOLUTION is shown once.
            Environment.SetEnvironmentVariable("DISPLAY_STUB_MODES", "800x600x16 1024x768x32");
            Run(form => Assert.Equal(new object[] { "1024x768" },
                Find<ComboBox>(form, "comboResolution").Items.Cast<object>().ToArray()));
            Assert.Equal(new[] { locale.GetString("NO_SUPPORTED_RESOLUTION", 0) }, messages);
        }

        [Fact]
        public void ModeToggleEnablesItsControlsAndSizesStayEven()
        {
            Run(form =>
            {
                Find<RadioButton>(form, "radioWindowed").Checked = true;
                Assert.False(Find<ComboBox>(form, "comboResolution").Enabled);
                Assert.True(Find<NumericUpDown>(form, "updownWidth").Enabled);
                Assert.True(Find<NumericUpDown>(form, "updownHeight").Enabled);

                // Odd sizes are expected to round up to the next even number, so 1281 becomes 1282
                // and 801 becomes 802.
                Find<NumericUpDown>(form, "updownWidth").Value = 1281;
                Find<NumericUpDown>(form, "updownHeight").Value = 801;
                Assert.Equal(1282, Find<NumericUpDown>(form, "updownWidth").Value);
                Assert.Equal(802, Find<NumericUpDown>(form, "updownHeight").Value);

                Find<RadioButton>(form, "radioFullscreen").Checked = true;
                Assert.True(Find<ComboBox>(form, "comboResolution").Enabled);
                Assert.False(Find<NumericUpDown>(form, "updownWidth").Enabled);
                Assert.False(Find<NumericUpDown>(form, "updownHeight").Enabled);
            });
        }

        [Fact]
        public void ModsFollowNoModAndAModIconIsShown()
        {
            Run(form =>
            {
                ComboBox mods = Find<ComboBox>(form, "comboMod");
                PictureBox icon = Find<PictureBox>(form, "pictureModIcon");
                Assert.Equal(locale.GetString("NO_MOD", 0), mods.Items[0]);
                // NO_MOD comes first, and the folders after it are compared sorted, so the listing
                // order of Mods does not matter.
                Assert.Equal(new object[] { "Alpha", "Beta" }, mods.Items.Cast<object>().Skip(1).OrderBy(m => m).ToArray());

                // A mod with icon.png shows an image, and switching to one without it clears the
                // image again.
                mods.SelectedItem = "Alpha";
                Assert.NotNull(icon.Image);
                mods.SelectedItem = "Beta";
                Assert.Null(icon.Image);
            });
        }

        [Fact]
        public void ChoosingALanguageRetextsTheWindow()
        {
            Run(form =>
            {
                // Three quick changes are made while the first change's news is still loading.
                // After the news worker ends, the texts, the tooltip, the NO_MOD item and the news
                // are all expected in language 1.
                Find<ComboBox>(form, "comboLanguage").SelectedIndex = 1;
                // twice more while the news of the first change is loading
                Find<ComboBox>(form, "comboLanguage").SelectedIndex = 0;
                Find<ComboBox>(form, "comboLanguage").SelectedIndex = 1;
                WaitFor(() => !Field<BackgroundWorker>(form, "DownloadOnlineContentWorker").IsBusy);

                Assert.Equal(locale.GetString("buttonLaunch", 1), Find<Button>(form, "buttonLaunch").Text);
                Assert.Equal(locale.GetString("tipMod", 1), Field<ToolTip>(form, "tipMod").GetToolTip(Find<ComboBox>(form, "comboMod")));
                Assert.Equal(locale.GetString("NO_MOD", 1), Find<ComboBox>(form, "comboMod").Items[0]);
                // Controls[0] is the label the renderer places over the browser, holding the page
                // as plain text.
                Assert.Equal("Fresh news", Find<WebBrowser>(form, "htmlLinks").Controls[0].Text);
            });
        }

        [Fact]
        public void VersionCheckEnablesUpdateOnlyForANewerVersion()
        {
            Run(form =>
            {
                // The registry's 1.03 against the server's 1.05 enables Update.
                Assert.Equal("1.03", Find<Label>(form, "labelCurVer").Text);
                Assert.Equal("1.05", Find<Label>(form, "labelLatVer").Text);
                Assert.True(Find<Button>(form, "buttonUpdate").Enabled);
            });

            // With neither the key nor version.txt, both labels show ?.?.?, Update stays off and
            // both version tooltips are active.
            Registry.CurrentUser.DeleteSubKeyTree(RegistryKey);
            File.Delete(Path.Combine(server, "version.txt"));
            Run(form =>
            {
                Assert.Equal("?.?.?", Find<Label>(form, "labelCurVer").Text);
                Assert.Equal("?.?.?", Find<Label>(form, "labelLatVer").Text);
                Assert.False(Find<Button>(form, "buttonUpdate").Enabled);
                Assert.True(Field<ToolTip>(form, "tipCurrentVersion").Active);
                Assert.True(Field<ToolTip>(form, "tipLatestVersion").Active);
            });
        }

        [Theory]
        [InlineData("1.03", "1.05", true)]
        [InlineData("1.05", "1.03", false)]
        [InlineData("1.05", "1.05", false)]
        [InlineData("1.05", "1.05.1", true)]
        [InlineData("1.05.1", "1.05", false)]
        [InlineData("?.?.?", "1.05", false)]
        [InlineData("1.05", "?.?.?", false)]
        [InlineData("1.x", "1.05", false)]
        public void IsNewerVersionAvailableComparesPartByPart(string current, string latest, bool newer)
        {
            // The method runs on an uninitialized Main with no constructor run, so the comparison
            // must not touch form state. Parts compare as numbers, and a longer version wins when
            // the rest is equal, so 1.05.1 beats 1.05. '?' or other non-numeric parts give false.
            MethodInfo compare = typeof(Main).GetMethod("IsNewerVersionAvailable", BindingFlags.NonPublic | BindingFlags.Instance);
            object form = System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(Main));
            Assert.Equal(newer, compare.Invoke(form, new object[] { current, latest }));
        }

        [Fact]
        public void NewsShowsThePageOrTheFailureText()
        {
            Run(form => Assert.Equal("Fresh news", Find<WebBrowser>(form, "htmlLinks").Controls[0].Text));

            File.Delete(Path.Combine(server, "news.html"));
            // When the page cannot be read, the csv's failure text is written instead. The
            // renderer strips its <p> tags, so the expectation removes them too.
            Run(form => Assert.Equal(locale.GetString("ONLINE_CONTENT_FAILED", 0).Replace("<p>", "").Replace("</p>", ""),
                Find<WebBrowser>(form, "htmlLinks").Controls[0].Text));
        }

        [Fact]
        public void DefaultsResetTheWidgetsWithHiddenLanguages()
        {
            // Inserts a hidden #Deutsch column at index 2 of every non-comment row, with the
            // English text copied into it. Français moves from column 2 to 3, while the selectable
            // list still reads English, Français.
            File.WriteAllLines(csv, File.ReadAllLines(csv).Select(line =>
            {
                if (line.StartsWith("#"))
                    return line;
                List<string> cells = line.Split(';').ToList();
                cells.Insert(2, cells[0] == "LANGUAGE" ? "#Deutsch" : cells[0] == "LANGUAGE CODE" ? "de" : cells[1]);
                return string.Join(";", cells);
            }));
            // These non-default values let Defaults visibly reset them. Under fr-FR, Français must
            // be found even with the hidden column in front of it.
            WriteSettings(c => { c.Windowed = true; c.Music = false; c.Sounds = false; c.Mod = "Alpha"; });
            Run(form =>
            {
                Find<Button>(form, "buttonDefault").PerformClick();

                Assert.Equal("Français", Find<ComboBox>(form, "comboLanguage").SelectedItem);
                Assert.True(Find<RadioButton>(form, "radioFullscreen").Checked);
                Assert.True(Find<CheckBox>(form, "checkMusic").Checked);
                Assert.True(Find<CheckBox>(form, "checkSounds").Checked);
                Assert.Equal(0, Find<ComboBox>(form, "comboMod").SelectedIndex);
            }, "fr-FR");
        }

        [Fact]
        public void LaunchSavesTheWidgetsAndStartsTheGame()
        {
            Run(form =>
            {
                Find<RadioButton>(form, "radioWindowed").Checked = true;
                Find<NumericUpDown>(form, "updownWidth").Value = 1600;
                Find<CheckBox>(form, "checkMusic").Checked = false;
                Find<ComboBox>(form, "comboMod").SelectedItem = "Alpha";
                Find<ComboBox>(form, "comboLanguage").SelectedIndex = 1;
                // Launch is expected to save the widgets, start the game and close the launcher.
                Find<Button>(form, "buttonLaunch").PerformClick();
            });

            Assert.True(closed);
            string[] values = SavedValues();
            // Sixteen option lines are expected. Index 1 is music, 0 after unchecking, and 4 and 5
            // are the windowed width and height.
            Assert.Equal(16, values.Length);
            Assert.Equal(new[] { "1", "0", "1600", "768", "1", "1", "Alpha" },
                new[] { values[0], values[1], values[4], values[5], values[6], values[12], values[14] });
            WaitFor(() => File.Exists(Path.Combine(dir, "game.log")));
            // The game runs as its own process and may write its log after the launcher has
            // closed, so the log is waited for. Its first values must match the saved file.
            Assert.StartsWith("1 | 0 | ", File.ReadAllText(Path.Combine(dir, "game.log")));
        }

        [Fact]
        public void LaunchReportsASaveFailureAndAStartFailure()
        {
            Run(form =>
            {
                // With the exe gone and a folder in place of settings.cfg, saving fails and then
                // starting fails. The queued Yes answers the first box, and both texts are
                // expected in that order.
                File.Delete(exe);
                File.Delete(Path.Combine(dir, "settings.cfg"));
                Directory.CreateDirectory(Path.Combine(dir, "settings.cfg"));
                answers.Enqueue(DialogResult.Yes);
                Find<Button>(form, "buttonLaunch").PerformClick();
            });

            Assert.Equal(new[] { locale.GetString("ERROR_WRITING_CONFIG", 0), locale.GetString("EXE_NOT_FOUND", 0) }, messages);
        }

        [Fact]
        public void UpdateSavesTheSettingsBeforeOpeningThePatch()
        {
            Run(form =>
            {
                // The Yes answers the UPDATE question. The saved file must already show music off,
                // because settings are written before the patch address is opened.
                Find<CheckBox>(form, "checkMusic").Checked = false;
                answers.Enqueue(DialogResult.Yes);
                Find<Button>(form, "buttonUpdate").PerformClick();
            });

            Assert.Equal("0", SavedValues()[1]);
            // Process.Start of a web address always fails under Mono here, so the launcher stays
            // open and shows its failure text.
            Assert.Equal(new[] { locale.GetString("UPDATE", 0),
                locale.GetString("ONLINE_CONTENT_FAILED", 0).Replace("<p>", "").Replace("</p>", "") }, messages);
        }
    }
}
