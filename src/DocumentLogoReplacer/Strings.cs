/*
 * Declares an empty internal class with no members in the application's namespace.
 */
namespace DocumentLogoReplacer
    {
    class Strings
        {
        }
    }
