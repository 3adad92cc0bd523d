/*
 * The program's own strings are kept out of its source and are read by their offset in a table
 * that this source does not hold. Each offset reads as a placeholder of its own, such as #26337:
 * the same offset always gives the same text, and no two offsets give the same text.
 */
namespace Launcher
{
    public static class StringTable
    {
        public static string Get(int offset)
        {
            return "#" + offset;
        }

        public static string GetString(int offset) { return Get(offset); }

        public static string GetLangString(int offset) { return Get(offset); }

        public static string cd3ba3256e6dc0e1826d4825781ab13a5(int offset) { return Get(offset); }
    }
}
