using DocumentLogoReplacer;
using DocumentLogoReplacer.Properties;

namespace Launcher
{
    /// <summary>
    /// The recent output folders and subfolders, listed in the output combo after its five fixed
    /// entries and kept, newest first, in OutputFolder1 to OutputFolder5.
    /// </summary>
    public static class OutputLocations
    {
        const int FirstRecent = 5;
        const int MaxRecent = 5;

        public static void Load()
        {
            for (int i = 1; i <= MaxRecent; i++)
            {
                string folder = (string)Settings.Default["OutputFolder" + i];
                if (folder != string.Empty)
                {
                    frmMain.Instance.cmbOutputDir.Items.Add(folder);
                }
            }
        }

        /// <summary>
        /// Selects the folder in the combo, adding it first among the recent ones when it is new,
        /// and keeps the recent ones and the choice in the settings.
        /// </summary>
        public static void SetOutputDir(string folder)
        {
            System.Windows.Forms.ComboBox combo = frmMain.Instance.cmbOutputDir;
            int index = combo.Items.IndexOf(folder);
            if (index < 0)
            {
                combo.Items.Insert(FirstRecent, folder);
                if (combo.Items.Count > FirstRecent + MaxRecent) combo.Items.RemoveAt(FirstRecent + MaxRecent);
                index = FirstRecent;
            }
            combo.SelectedIndex = index;
            for (int i = 0; i < MaxRecent; i++)
            {
                Settings.Default["OutputFolder" + (i + 1)] = FirstRecent + i < combo.Items.Count ? combo.Items[FirstRecent + i].ToString() : "";
            }
            Settings.Default.OutputFolderIndex = index;
        }
    }
}
