/*
 * Checks Localization against a small semicolon-separated table written to a temporary file. xUnit
 * builds a new instance for each test, so every test reads a fresh Localization and Dispose
 * deletes that test's file. The rows cover quoting, escaped line breaks, '#' rows, surplus cells,
 * a hidden '#' language, culture matching and how texts reach controls and tooltips.
 */
using System;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Darkest_Hour_Launcher;
using Xunit;

namespace Launcher.Tests
{
    public class LocalizationTests : IDisposable
    {
        readonly string csv = Path.GetTempFileName();
        readonly Localization locale;

        public LocalizationTests()
        {
            // Column 0 is the key and the language columns follow, so index 0 is English, 1
            // Deutsch and 2 Français in the calls below. In the file, "\\n" is a backslash
            // followed by n.
            File.WriteAllLines(csv, new[] {
                "LANGUAGE;English;#Deutsch;Français",
                "LANGUAGE CODE;en;de;fr",
                "# a comment line;ignored;ignored;ignored",
                "GREETING;\"Hello\"\\nthere;Hallo;Bonjour\\nà tous",
                "buttonOk;OK;Gut;D'accord",
                "NOTE;\"One; two\";Eins;Un",
                "EXTRA;a;b;c;d",
                "tipOk;Confirms\\nthe choice;Bestätigt;Confirme\\nle choix" });
            locale = new Localization(csv);
        }

        public void Dispose()
        {
            File.Delete(csv);
        }

        [Fact]
        public void RowsBecomeStringsWithLineBreaks()
        {
            // The expectation has the quotes removed and the backslash-n pair turned into a real
            // line break.
            Assert.Equal("Hello\nthere", locale.GetString("GREETING", 0));
            Assert.Equal("Bonjour\nà tous", locale.GetString("GREETING", 2));
            Assert.Equal("One; two", locale.GetString("NOTE", 0));
            Assert.Equal("Un", locale.GetString("NOTE", 2));
            // Index 2 gives "c", so the surplus fifth cell "d" must not shift the columns.
            Assert.Equal("c", locale.GetString("EXTRA", 2));
            // A row whose key starts with '#' is expected to be skipped entirely, so looking it up
            // throws.
            Assert.Throws<System.Collections.Generic.KeyNotFoundException>(() => locale.GetString("# a comment line", 0));
        }

        [Fact]
        public void HashLanguagesAreHiddenButKeptTrimmedInTheFullList()
        {
            // The '#' on Deutsch hides it from the selectable list, but it keeps its column in the
            // full list, shown without the '#'.
            Assert.Equal(new[] { "English", "Français" }, locale.GetListOfLanguages());
            Assert.Equal(new[] { "English", "Deutsch", "Français" }, locale.GetListOfAllLanguages());
        }

        /// <summary>
        /// fr-FR matches the code "fr" in column 2, and es-ES matches no code, so it falls back to
        /// index 0.
        /// </summary>
        [Theory]
        [InlineData("fr-FR", 2)]
        [InlineData("es-ES", 0)]
        public void DetectLanguageMatchesTheCulture(string culture, byte expected)
        {
            // Culture is per thread and xUnit can reuse the thread, so the previous culture is
            // restored in finally even when the assertion fails.
            CultureInfo before = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo(culture);
            try
            {
                Assert.Equal(expected, locale.DetectLanguage());
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = before;
            }
        }

        [Fact]
        public void LocalizeInterfaceWalksTheControlTree()
        {
            UiThread.Run(() =>
            {
                Form form = new Form { Name = "form", Text = "Form" };
                GroupBox group = new GroupBox { Name = "group", Text = "Group" };
                Button button = new Button { Name = "buttonOk", Text = "Ok" };
                group.Controls.Add(button);
                form.Controls.Add(group);

                // Only buttonOk has a row, and it is nested inside the group. So the walk must
                // reach child controls, while the group and the form, which have no rows, keep
                // their texts.
                locale.LocalizeInterface(form, 2);

                Assert.Equal("D'accord", button.Text);
                Assert.Equal("Group", group.Text);
                Assert.Equal("Form", form.Text);
            });
        }

        [Fact]
        public void LocalizeTooltipSetsTitleIconAndText()
        {
            UiThread.Run(() =>
            {
                ToolTip tip = new ToolTip();
                Button button = new Button { Text = "OK" };
                Label caption = new Label { Text = "Caption" };

                // With false the icon is expected to be Warning, and with true it is Info. The
                // title comes from the caption label and the text from row tipOk in the chosen
                // column.
                locale.LocalizeTooltip(tip, "tipOk", button, caption, false, 2);

                Assert.Equal("Caption", tip.ToolTipTitle);
                Assert.Equal(ToolTipIcon.Warning, tip.ToolTipIcon);
                Assert.Equal("Confirme\nle choix", tip.GetToolTip(button));
                Assert.True(tip.Active);

                locale.LocalizeTooltip(tip, "tipOk", button, caption, true, 0);
                Assert.Equal(ToolTipIcon.Info, tip.ToolTipIcon);
            });
        }
    }
}
