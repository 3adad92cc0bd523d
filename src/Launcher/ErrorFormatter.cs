/*
 * Passes a string read from StringTable on to the user interface. The text comes back as it was
 * given.
 */
namespace Launcher
{
    public static class ErrorFormatter
    {
        public static string Format(string text)
        {
            return text;
        }

        public static string Translate(string text) { return Format(text); }

        public static string DecryptString(string text) { return Format(text); }

        public static string cdb9341cc449e6b2a37742566d0a60fd4(string text) { return Format(text); }
    }
}
