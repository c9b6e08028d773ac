/*
 * The language of the program: the culture that the screens and resource classes use, and the
 * date and number formats taken from it. SetProgramLanguage reads the language chosen in the
 * program's registry key (value "Language", one of Config.LanguageStrings) at start.
 */
using System;
using System.Globalization;
using System.Threading;

namespace TelmeDor
{
    public static class Language
    {
        private static CultureInfo culture = new CultureInfo(Config.LanguageStrings[0]);

        public static CultureInfo Culture
        {
            get { return culture; }
            set { culture = value ?? CultureInfo.InvariantCulture; }
        }

        public static string GetDateFormat
        {
            get { return culture.DateTimeFormat.ShortDatePattern; }
        }

        public static string GetDateTimeFormat
        {
            get { return culture.DateTimeFormat.ShortDatePattern + " " + culture.DateTimeFormat.LongTimePattern; }
        }

        public static string NumberDecimalSeparator
        {
            get { return culture.NumberFormat.NumberDecimalSeparator; }
        }

        /// <summary>
        /// Sets Culture (and the culture and UI culture of the thread) to the language stored in the registry
        /// key registryPathName; without a stored language the first of Config.LanguageStrings.
        /// pathNameConfig is the configuration folder, created when missing.
        /// </summary>
        public static void SetProgramLanguage(string pathNameConfig, string registryPathName)
        {
            string name = Config.LanguageStrings[0];
            try
            {
                if (!string.IsNullOrEmpty(pathNameConfig))
                    Config.DirCreate(pathNameConfig);
                using (Microsoft.Win32.RegistryKey key = Config.RkeyMain.OpenSubKey(registryPathName))
                {
                    object value = key?.GetValue("Language");
                    if (value is string s && Array.IndexOf(Config.LanguageStrings, s) >= 0)
                        name = s;
                }
            }
            catch
            {
            }
            Culture = new CultureInfo(name);
            Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture = Culture;
        }
    }
}
