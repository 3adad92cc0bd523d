using System;
using System.Windows.Forms;
using Launcher;

namespace DocumentLogoReplacer
{
    static class Program
    {
        /// <summary>
        /// Applies the saved language, keeps the paths given on the command line for the main
        /// window, and shows the trial screen; trying the program opens the main window.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            frmLanguage.SetLanguage();
            DialogHelper.StartupArgs = args;
            if (new frmPurchase().ShowDialog() == DialogResult.OK)
            {
                Application.Run(new frmMain());
            }
        }
    }
}
