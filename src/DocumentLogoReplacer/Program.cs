using System;
using System.Threading;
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
            Application.ThreadException += new ThreadExceptionEventHandler(OnThreadException);
            frmLanguage.SetLanguage();
            DialogHelper.StartupArgs = args;
            if (new frmPurchase().ShowDialog() == DialogResult.OK)
            {
                Application.Run(new frmMain());
            }
        }

        /// <summary>
        /// Shows the message of an exception that a handler or timer3 lets through, and goes on,
        /// as Windows Forms does on .NET. The message is shown once this handler has returned,
        /// because Mono ends the program on an exception that comes while the handler runs.
        /// </summary>
        static void OnThreadException(object sender, ThreadExceptionEventArgs e)
        {
            SynchronizationContext.Current.Post(state => DialogHelper.ShowMessage(e.Exception.Message), null);
        }
    }
}
