using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Globalization;
using System.Text.RegularExpressions;
using Microsoft.Win32;

namespace Darkest_Hour_Launcher
{
    /// <summary>
    /// One dictionary per language column of a semicolon-separated table. Column 0 is the code, and
    /// each further column is one language, in the order given by the first line.
    /// </summary>
    public class Localization
    {
        //list of all languages
        List<Dictionary<string, string>> locales = new List<Dictionary<string, string>>();

        //a semicolon outside quotes
        const string SEPARATOR = @";(?=(?:[^""]*""[^""]*"")*[^""]*$)";

        //load CSV
        public Localization(string csv)
        {
            //read file
            string[] lines;
            lines = File.ReadAllLines(csv);

            //make dictionaries
            for (int i = 0; i < Regex.Split(lines[0], SEPARATOR).Length - 1; i++)
            {
                locales.Add(new Dictionary<string, string>());
            }

            //locales to memory from CSV data
            foreach (string line in lines)
            {
                //unquote
                var l = line.Replace(@"""", "");

                //skip comments
                if (l.StartsWith("#"))
                    continue;

                string[] lang = Regex.Split(line, SEPARATOR);
                for (int i = 0; i < lang.Length - 1 && i < locales.Count; i++)
                {
                    // Dictionary.Add throws on a repeated code within the file. The header row is
                    // stored like any other row, keyed by its first cell.
                    locales[i].Add(lang[0].Replace(@"""", ""), lang[i + 1].Replace(@"""", ""));
                }
            }

        }

        //attempt to detect language automatically
        internal byte DetectLanguage()
        {
            //get current culture name
            CultureInfo culture = CultureInfo.CurrentCulture;

            //compare locales file to try find language, if not then default
            for (byte i = 0; i < locales.Count; i++)
            {
                // Every language column needs a "LANGUAGE CODE" entry; a missing one throws
                // KeyNotFoundException. Returns the first column whose entry matches the culture's
                // two-letter name.
                if (culture.TwoLetterISOLanguageName == locales[i]["LANGUAGE CODE"])
                {
                    return i;
                }
            }

            //English
            return 0;
        }

        //method that sets language on start up
        public void LocalizeInterface(Control control, byte language)
        {
            //find localization
            string text;

            //see if there is a localized string that uses control's name property as Code
            if (locales[language].TryGetValue(control.Name, out text))
            {
                //localize the text in control
                control.Text = text;
            }

            //start over, pass all child items of the control to localize their controls too
            foreach (Control c in control.Controls)
            {
                // Recurses through the whole control tree. Controls whose Name has no entry keep
                // their current text.
                LocalizeInterface(c, language);
            }
        }

        //localize tooltip dynamically
        public void LocalizeTooltip(ToolTip tooltip, string code, Control parent, Control captionParent, bool info, byte language)
        {
            //title from captionParent, ToolTipIcon.Info or ToolTipIcon.Warning
            tooltip.ToolTipTitle = captionParent.Text;
            tooltip.ToolTipIcon = (info == true) ? ToolTipIcon.Info : ToolTipIcon.Warning;

            tooltip.IsBalloon = true;

            //find localization
            tooltip.SetToolTip(parent, locales[language][code].Replace(@"\n", "\n"));
            tooltip.Active = true;
        }

        //return simple value for any code in CSV file
        public string GetString(string code, byte language)
        {
            // Same line-break conversion as tooltips. It throws if the code or language index is
            // absent.
            return locales[language][code].Replace(@"\n", "\n");
        }

        //get languages, skipping those with '#' prefix in their names that marks them as unfinished in the launcher
        internal string[] GetListOfLanguages()
        {
            List<string> languages = new List<string>();

            for (int i = 0; i < locales.Count; i++)
            {
                // Skipped entries make positions in the returned array differ from language
                // indices once any name starts with '#'.
                if (locales[i]["LANGUAGE"].StartsWith("#"))
                    continue;
                languages.Add(locales[i]["LANGUAGE"]);
            }

            return languages.ToArray();
        }

        //get all languages, trimming "#" from any language name
        internal string[] GetListOfAllLanguages()
        {
            List<string> languages = new List<string>();

            for (int i = 0; i < locales.Count; i++)
            {
                // Positions here match language indices, since nothing is skipped.
                languages.Add(locales[i]["LANGUAGE"].TrimStart('#'));
            }

            return languages.ToArray();
        }
    }

}
