/*
 * Holds RenMove, a process-wide static flag that LicenseValidator sets just before it ends the
 * process.
 */
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Windows;

namespace DocumentLogoReplacer
{
    public class SettingsHelper
    {
        public SettingsHelper() { }
        public static bool RenMove = false;
    }
}
