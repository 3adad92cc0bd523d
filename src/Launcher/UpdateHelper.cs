using System;
using System.IO;
using System.Net;
using DocumentLogoReplacer;
using DocumentLogoReplacer.Properties;

namespace Launcher
{
    /// <summary>
    /// Asks the update server at Settings.UpdateUrl for the newest version of the program and
    /// tells the user.
    /// </summary>
    public static class UpdateHelper
    {
        /// <summary>
        /// A silent check speaks only when a newer version is out.
        /// </summary>
        public static void CheckVersion(bool silent)
        {
            Version current = typeof(UpdateHelper).Assembly.GetName().Version;
            Version newest;
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(Settings.Default.UpdateUrl);
                request.Timeout = 10000;
                using (WebResponse response = request.GetResponse())
                using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                {
                    newest = new Version(reader.ReadToEnd().Trim());
                }
            }
            catch (Exception ex)
            {
                if (!silent) DialogHelper.ShowMessage("Could not check for a new version: " + ex.Message);
                return;
            }
            Settings.Default.LastCheckVersion = DateTime.Now.ToString("yyyyMMddHHmmss");
            if (newest > current)
            {
                DialogHelper.ShowMessage("Version " + newest + " is available. This is version " + current + ".");
            }
            else if (!silent)
            {
                DialogHelper.ShowMessage("This is the newest version (" + current + ").");
            }
        }

        /// <summary>
        /// Checks once a week, counted from the last check that reached the server.
        /// </summary>
        public static void InitializeCheckVersionWeek()
        {
            if (Settings.Default.LastCheckVersion == string.Empty || frmPurchase.ParseDate(Settings.Default.LastCheckVersion).AddDays(7) < DateTime.Now)
            {
                CheckVersion(true);
            }
        }
    }
}
