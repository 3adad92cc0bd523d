/*
 * Keeps lists of recent paths as '|'-joined strings in named Settings values, newest first and at
 * most ten, and refills the matching control on frmMain.Instance after every addition. GetRecent
 * and AddRecent handle the lists, and the Fill overloads rebuild a split button's drop-down or a
 * combo's items. The public methods tie each setting name to its control, so frmMain.Instance must
 * exist before any of them runs.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DocumentLogoReplacer;
using DocumentLogoReplacer.Properties;

namespace Launcher
{
    /// <summary>
    /// The recent files, folders, import lists and images, each kept newest first in a Settings
    /// value, and the split-button drop-downs and image combos of the main window that show them.
    /// </summary>
    public static class ImageLoader
    {
        const int MaxRecent = 10;

        static List<string> GetRecent(string setting)
        {
            // An empty setting gives an empty list, because RemoveEmptyEntries drops the blank
            // piece.
            return new List<string>(((string)Settings.Default[setting]).Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries));
        }

        static void AddRecent(string setting, string item)
        {
            List<string> items = GetRecent(setting);
            // Removing the item first keeps each path only once: with [a, b, c], adding b gives
            // [b, a, c].
            items.Remove(item);
            items.Insert(0, item);
            // Eleven entries are cut back to ten by dropping the oldest.
            if (items.Count > MaxRecent) items.RemoveRange(MaxRecent, items.Count - MaxRecent);
            // Only the in-memory setting changes here; this method does not save it.
            Settings.Default[setting] = string.Join("|", items);
        }

        static void Fill(ToolStripSplitButton button, string setting)
        {
            // Clearing first makes the drop-down show exactly the saved list, in its order.
            button.DropDownItems.Clear();
            foreach (string item in GetRecent(setting))
            {
                button.DropDownItems.Add(item);
            }
        }

        static void Fill(ComboBox combo, string setting)
        {
            // The combo's current text is kept and restored, because clearing Items can reset it.
            string text = combo.Text;
            combo.Items.Clear();
            combo.Items.AddRange(GetRecent(setting).ToArray());
            combo.Text = text;
        }

        public static void AddRecentFile(string filepath)
        {
            AddRecent("AddFilesRecent", filepath);
            FillRecentFiles();
        }

        public static void AddRecentFolder(string folder)
        {
            AddRecent("AddFolderRecent", folder);
            FillRecentFolders();
        }

        public static void AddRecentImportList(string listfilepath)
        {
            AddRecent("ImportListRecent", listfilepath);
            FillRecentImportLists();
        }

        public static void FillRecentFiles() { Fill(frmMain.Instance.tsdbAddFile, "AddFilesRecent"); }

        public static void FillRecentFolders() { Fill(frmMain.Instance.tsdbAddFolder, "AddFolderRecent"); }

        public static void FillRecentImportLists() { Fill(frmMain.Instance.tsdbImportList, "ImportListRecent"); }

        /// <summary>
        /// The four To-image combos and the From-image combo each keep their own list under their
        /// own setting name.
        /// </summary>
        public static void LoadToImage() { Fill(frmMain.Instance.cmbToImage, "RecentToImage"); }

        public static void LoadToImage2() { Fill(frmMain.Instance.cmbToImage2, "RecentToImage2"); }

        public static void LoadToImage3() { Fill(frmMain.Instance.cmbToImage3, "RecentToImage3"); }

        public static void LoadToImage4() { Fill(frmMain.Instance.cmbToImage4, "RecentToImage4"); }

        public static void LoadFromImage() { Fill(frmMain.Instance.cmbFromImage, "RecentFromImage"); }

        public static void AddRecentHeaderImage(string filepath)
        {
            AddRecent("RecentToImage", filepath);
            LoadToImage();
        }

        public static void AddRecentFooterImage(string filepath)
        {
            AddRecent("RecentToImage2", filepath);
            LoadToImage2();
        }

        public static void AddRecentBodyImage(string filepath)
        {
            AddRecent("RecentToImage3", filepath);
            LoadToImage3();
        }

        public static void AddRecentToImage(string filepath)
        {
            AddRecent("RecentToImage4", filepath);
            LoadToImage4();
        }

        public static void AddRecentFromImage(string filepath)
        {
            AddRecent("RecentFromImage", filepath);
            LoadFromImage();
        }
    }
}
