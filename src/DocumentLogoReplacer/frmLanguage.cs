/*
 * Holds three parallel lists for the language picker and applies a saved UI language at start-up.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Threading;
using DocumentLogoReplacer.Properties;
using Launcher;

namespace DocumentLogoReplacer
{
    /// <summary>
    /// The languages the user can choose, each with its code, its name in that language and its
    /// flag.
    /// </summary>
    public static class frmLanguage
    {
        /// <summary>
        /// Index i in LangCodes, LangDesc and LangImg is the same language, so a new language needs
        /// its code and its flag added at matching positions.
        /// </summary>
        public static List<string> LangCodes = new List<string> { "en", "de", "fr", "es", "it", "pt", "nl", "el", "ru", "ja",
            "zh-CN", "zh-TW", "ko", "ar", "tr", "pl", "cs", "sk", "hu", "ro", "bg", "hr", "sr", "sl", "sv", "da", "nb", "fi", "uk", "he" };

        /// <summary>
        /// Built from the codes when the class is first used, so "de" gives "Deutsch"; a code
        /// CultureInfo rejects makes that first use fail with TypeInitializationException.
        /// </summary>
        public static List<string> LangDesc = LangCodes.ConvertAll(code => new CultureInfo(code).NativeName);

        public static List<Image> LangImg = new List<Image> { FlagImages.flag_great_britain, FlagImages.flag_germany, FlagImages.flag_france,
            FlagImages.flag_spain, FlagImages.flag_italy, FlagImages.flag_portugal, FlagImages.flag_netherlands, FlagImages.flag_greece,
            FlagImages.flag_russia, FlagImages.flag_japan, FlagImages.flag_china, FlagImages.flag_taiwan, FlagImages.flag_south_korea,
            FlagImages.flag_saudi_arabia, FlagImages.flag_turkey, FlagImages.flag_poland, FlagImages.flag_czech_republic, FlagImages.flag_slovakia,
            FlagImages.flag_hungary, FlagImages.flag_romania, FlagImages.flag_bulgaria, FlagImages.flag_croatia, FlagImages.flag_serbia_montenegro,
            FlagImages.flag_slovenia, FlagImages.flag_sweden, FlagImages.flag_denmark, FlagImages.flag_norway, FlagImages.flag_finland,
            FlagImages.flag_ukraine, FlagImages.flag_israel };

        /// <summary>
        /// Applies the saved language to the user interface; with none saved the system's stays.
        /// </summary>
        public static void SetLanguage()
        {
            // Only CurrentUICulture of the calling thread changes, so resource lookups switch
            // language while number and date formats keep CurrentCulture.
            if (Settings.Default.Language != string.Empty)
            {
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(Settings.Default.Language);
            }
        }
    }
}
