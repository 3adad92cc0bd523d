/*
 * Builds share links by appending the escaped website address to each network's share prefix, or a
 * mailto link with the title as subject, and hands each to Process.Start.
 */
using System;
using System.Diagnostics;

namespace Launcher
{
    /// <summary>
    /// The links that share the program's website, handed to the shell.
    /// </summary>
    public static class HelpLinks
    {
        static void Share(string address)
        {
            // Escaping keeps characters such as ? and & in the address from breaking the share
            // link's query; for example, a space becomes %20.
            Process.Start(address + Uri.EscapeDataString(DialogHelper.WebsiteUrl));
        }

        public static void ShareOnFacebook() { Share("https://www.facebook.com/sharer/sharer.php?u="); }

        public static void ShareOnTwitter() { Share("https://twitter.com/intent/tweet?url="); }

        public static void ShareOnGooglePlus() { Share("https://plus.google.com/share?url="); }

        public static void ShareOnLinkedIn() { Share("https://www.linkedin.com/shareArticle?mini=true&url="); }

        /// <summary>
        /// Shares by e-mail.
        /// </summary>
        public static void ShareByEmail()
        {
            Process.Start("mailto:?subject=" + Uri.EscapeDataString(DialogHelper.AppTitle) + "&body=" + Uri.EscapeDataString(DialogHelper.WebsiteUrl));
        }
    }
}
