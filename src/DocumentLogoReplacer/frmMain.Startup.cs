/*
 * Keeps a queue of documents in a DataTable that is bound to the file grid, and restores the
 * form's controls and options from Settings.Default. OnFormLoad first runs InitializeMainForm,
 * which binds the grid, builds the title, language and launcher menus, restores window bounds and
 * fills the option combos. It then passes any startup paths to AddPaths. AddPaths sends existing
 * files to AddFile and directories to AddFolder, which filters by extension before calling AddFile
 * with the folder as root. Every added row sets ListChanged, and the remaining handlers open links
 * or dialogs, switch language, stop timers or exit.
 */
using Launcher;
using DocumentLogoReplacer.Properties;
using System;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
namespace DocumentLogoReplacer

{
    public partial class frmMain : CustomForm
    {
        /// <summary>
        /// Shares the program's website by e-mail.
        /// </summary>
        private void OnShareEmailClicked(object sender, System.EventArgs e)
        {
            HelpLinks.ShareByEmail();
        }
        /// <summary>
        /// These overloads fill the missing password and root folder with empty strings, so every
        /// call ends in the three-argument AddFile.
        /// </summary>
        public bool AddFile(string filepath)
        {
            return this.AddFile(filepath, "", "");
        }
        public bool AddFile(string filepath, string password)
        {
            return this.AddFile(filepath, password, "");
        }
        /// <summary>
        /// Builds one row from the file's metadata and returns true, or returns false without a row
        /// for a file whose extension is not supported. FileInfo.Length throws
        /// FileNotFoundException for a path that no longer exists, so callers pass existing files
        /// (AddPaths checks File.Exists first). Nothing looks for a path already in the table, so
        /// adding the same file twice gives two rows.
        /// </summary>
        public bool AddFile(string filepath, string password, string rootfolder)
        {
            string text = StringTable.Get(14313) + Path.GetExtension(filepath).ToLower() + StringTable.Get(14316);
            if (DialogHelper.SupportedExtensions.IndexOf(text) < 0) return false;
            DataRow dataRow = this.dt.NewRow();
            FileInfo fileInfo = new FileInfo(filepath);
            // Integer division rounds down to whole kilobytes: a 2,047-byte file shows 1, and
            // anything under 1,024 bytes shows 0.
            long num = fileInfo.Length / 1024L;
            dataRow[StringTable.Get(14319)] = fileInfo.Name;
            dataRow[StringTable.Get(14336)] = filepath;
            // The size is stored as text: the number followed by a fixed suffix from the string
            // table.
            dataRow[StringTable.Get(14361)] = num.ToString() + StringTable.Get(14374);
            // DateTime.ToString() uses the current culture, so the date format follows the user's
            // regional settings.
            dataRow[StringTable.Get(14379)] = fileInfo.LastWriteTime.ToString();
            // The root folder stays empty for single files. AddFolder passes the folder that was
            // searched, even when the file lies in a subfolder below it.
            dataRow[StringTable.Get(14396)] = rootfolder;
            this.dt.Rows.Add(dataRow);
            this.ListChanged = true;
            return true;
        }
        public void AddFolder(string folder_path)
        {
            this.AddFolder(folder_path, "");
        }
        /// <summary>
        /// Chooses the search depth first, then queues only the files whose extension is supported.
        /// </summary>
        public void AddFolder(string folder_path, string password)
        {
            string[] array = null;
            // With SilentAdd set, the folder is always searched recursively without asking.
            // Otherwise the user is asked only when the folder has subdirectories.
            if (!this.SilentAdd)
            {
                if (Directory.GetDirectories(folder_path).Length > 0)
                {
                    // A Yes answer searches all subdirectories. Any other result searches the top
                    // level only.
                    DialogResult dialogResult = DialogHelper.ShowQuestion(StringTable.Get(14417), ErrorFormatter.Translate(StringTable.Get(14504)));
                    if (dialogResult == DialogResult.Yes)
                    {
                        // GetFiles runs before the try block. If it throws, for example
                        // UnauthorizedAccessException on an unreadable subfolder, the cursor has
                        // not been changed yet and no file is added.
                        array = Directory.GetFiles(folder_path, StringTable.Get(14545), SearchOption.AllDirectories);
                    }
                    else
                    {
                        array = Directory.GetFiles(folder_path, StringTable.Get(14545), SearchOption.TopDirectoryOnly);
                    }
                }
                else
                {
                    array = Directory.GetFiles(folder_path, StringTable.Get(14545), SearchOption.TopDirectoryOnly);
                }
            }
            else
            {
                array = Directory.GetFiles(folder_path, StringTable.Get(14545), SearchOption.AllDirectories);
            }
            // The wait cursor is reset in finally, so an exception from AddFile still restores the
            // default cursor.
            try
            {
                this.Cursor = Cursors.WaitCursor;
                for (int i = 0; i < array.Length; i++)
                {
                    string path = array[i];
                    string text = StringTable.Get(14313) + Path.GetExtension(path).ToLower() + StringTable.Get(14316);
                    // The lowercased extension, wrapped in string-table affixes, is looked up in
                    // SupportedExtensions. Because of the lowercasing, a .DOCX file is tested the
                    // same way as a .docx file.
                    if (DialogHelper.SupportedExtensions.IndexOf(text) >= 0)
                    {
                        this.AddFile(array[i], password, folder_path);
                    }
                }
            }
            finally
            {
                this.Cursor = null;
            }
        }
        /// <summary>
        /// The early return fills the combo only once, so repeat calls don't append duplicate
        /// entries.
        /// </summary>
        private void LoadOutputDirOptions()
        {
            if (cmbOutputDir.Items.Count > 0) return;
            this.cmbOutputDir.Items.Add(ErrorFormatter.Translate(StringTable.Get(14552)));
            this.cmbOutputDir.Items.Add(ErrorFormatter.Translate(StringTable.Get(14599)));
            this.cmbOutputDir.Items.Add(ErrorFormatter.Translate(StringTable.Get(14636)));
            // The fourth entry is the user's Documents path from SpecialFolder.Personal. The order
            // of these five Add calls fixes the meaning of indexes 0 to 4.
            this.cmbOutputDir.Items.Add(Environment.GetFolderPath(Environment.SpecialFolder.Personal));
            this.cmbOutputDir.Items.Add(StringTable.Get(14679));
            OutputLocations.Load();
            // The saved index must lie between -1 and 4, because the SelectedIndex setter throws
            // ArgumentOutOfRangeException for values outside the list.
            this.cmbOutputDir.SelectedIndex = Settings.Default.OutputFolderIndex;
            // The backup item is made visible only when entry 1 is restored. This method never
            // hides it for other indexes.
            if (this.cmbOutputDir.SelectedIndex == 1)
            {
                this.menuKeepBackup.Visible = true;
            }
            // The checked state is restored whether or not the item is visible.
            this.menuKeepBackup.Checked = Settings.Default.KeepBackup;
        }
        /// <summary>
        /// When idle, the suffix is chosen by whether frmAbout.LDT is empty. Processing and
        /// cancelling each have their own suffix, and if both flags are set, processing wins
        /// because it is tested first.
        /// </summary>
        private void UpdateTitle()
        {
            string text = "";
            if (!this.isProcessing && !this.isCancelling)
            {
                if (frmAbout.LDT == string.Empty)
                {
                    text += StringTable.Get(14855) + ErrorFormatter.Translate(StringTable.Get(14862));
                }
                else
                {
                    text += StringTable.Get(14855) + ErrorFormatter.Translate(StringTable.Get(14945));
                }
            }
            else if (this.isProcessing)
            {
                text += StringTable.Get(14855) + ErrorFormatter.Translate(StringTable.Get(14978));
            }
            else if (this.isCancelling)
            {
                text += StringTable.Get(14855) + ErrorFormatter.Translate(StringTable.Get(15067));
            }
            // The title is rebuilt from AppTitle on every call, so suffixes never pile up. The
            // suffix is upper-cased with the current culture.
            this.Text = DialogHelper.AppTitle+ text.ToUpper();
        }
        private void InitializeMainForm()
        {
            // Because dt is bound here, rows added later by AddFile appear in the grid without
            // further calls.
            this.filesGrid.DataSource = this.dt;
            this.Text = DialogHelper.AppTitle;
            this.UpdateTitle();
            this.BuildLanguageMenu();
            LauncherMenu launcherMenu = new LauncherMenu();
            // LauncherMenu puts its entries under otherProgramsMenuItem.
            launcherMenu.BuildMenu(this.otherProgramsMenuItem);
            this.RestoreWindowBounds();
            this.LoadOutputDirOptions();
            this.menuKeepFolderStructure.Checked = Settings.Default.KeepFolderStructure;
            ImageLoader.FillRecentFiles();
            ImageLoader.FillRecentFolders();
            ImageLoader.FillRecentImportLists();
            // Each start/end combo gets the same two entries, so a saved ImageStartEnd value must
            // be -1, 0 or 1, or SelectedIndex throws.
            this.comboStartEnd.Items.Add(ErrorFormatter.Translate(StringTable.Get(15176)));
            this.comboStartEnd.Items.Add(ErrorFormatter.Translate(StringTable.Get(15213)));
            this.comboStartEnd2.Items.Add(ErrorFormatter.Translate(StringTable.Get(15176)));
            this.comboStartEnd2.Items.Add(ErrorFormatter.Translate(StringTable.Get(15213)));
            this.comboStartEnd3.Items.Add(ErrorFormatter.Translate(StringTable.Get(15176)));
            this.comboStartEnd3.Items.Add(ErrorFormatter.Translate(StringTable.Get(15213)));
            this.comboStartEnd.SelectedIndex = Settings.Default.ImageStartEnd;
            this.comboStartEnd2.SelectedIndex = Settings.Default.ImageStartEnd2;
            this.comboStartEnd3.SelectedIndex = Settings.Default.ImageStartEnd3;
            ImageLoader.LoadToImage();
            ImageLoader.LoadToImage2();
            ImageLoader.LoadToImage3();
            ImageLoader.LoadToImage4();
            ImageLoader.LoadFromImage();
            this.checkHeader.Checked = Settings.Default.Header;
            this.checkFooter.Checked = Settings.Default.Footer;
            this.checkBody.Checked = Settings.Default.Body;
            this.checkFromTo.Checked = Settings.Default.FromTo;
            this.cmbToImage.Text = Settings.Default.ToImage;
            this.cmbToImage2.Text = Settings.Default.ToImage2;
            this.cmbToImage3.Text = Settings.Default.ToImage3;
            this.cmbToImage4.Text = Settings.Default.ToImage4;
            this.cmbFromImage.Text = Settings.Default.FromImage;
            // NumericUpDown.Value throws ArgumentOutOfRangeException when the saved order lies
            // outside the control's Minimum and Maximum.
            this.numericOrder1.Value = (decimal)Settings.Default.Order1;
            this.numericOrder2.Value = (decimal)Settings.Default.Order2;
            this.numericOrder3.Value = (decimal)Settings.Default.Order3;
            this.comboImageType.Items.Add(ErrorFormatter.Translate(StringTable.Get(15238)));
            this.comboImageType.Items.Add(ErrorFormatter.Translate(StringTable.Get(15263)));
            this.comboImageType2.Items.Add(ErrorFormatter.Translate(StringTable.Get(15238)));
            this.comboImageType2.Items.Add(ErrorFormatter.Translate(StringTable.Get(15263)));
            this.comboImageType3.Items.Add(ErrorFormatter.Translate(StringTable.Get(15238)));
            this.comboImageType3.Items.Add(ErrorFormatter.Translate(StringTable.Get(15263)));
            // Math.Min caps a saved type at 1, so a stored 3 selects entry 1. Values below 1 pass
            // unchanged: -1 clears the selection and anything lower throws.
            this.comboImageType.SelectedIndex = Math.Min(Settings.Default.ImageType, 1);
            this.comboImageType2.SelectedIndex = Math.Min(Settings.Default.ImageType2, 1);
            this.comboImageType3.SelectedIndex = Math.Min(Settings.Default.ImageType3, 1);
            this.buyMenuItem.Visible = frmPurchase.RenMove;
            // The saved price is appended only when one is set and the text doesn't already end
            // with it, so running this again doesn't repeat it.
            if (Settings.Default.Price != string.Empty && !this.buyNowMenuItem.Text.EndsWith(Settings.Default.Price))
            {
                this.buyNowMenuItem.Text = this.buyNowMenuItem.Text + StringTable.Get(13801) + Settings.Default.Price;
            }
            this.menuExploreDocumentOnFinish.Checked = Settings.Default.ExploreDocumentOnFinish;
            this.menuCheckWeek.Checked = Settings.Default.CheckWeek;
            this.menuKeepCreationDate.Checked = Settings.Default.KeepCreationDate;
            this.menuKeepLastModificationDate.Checked = Settings.Default.KeepLastModificationDate;
            this.menuShowMessageOnSuccess.Checked = Settings.Default.ShowMessageOnSucess;
            // ResizeControls runs last, after every combo and check box has its content.
            this.ResizeControls();
        }
        /// <summary>
        /// Only the form's direct child controls are toggled. Nested controls follow their
        /// container's Enabled state.
        /// </summary>
        private void SetControlsEnabled(bool enabled)
        {
            foreach (Control control in this.Controls)
            {
                control.Enabled = enabled;
            }
        }
        /// <summary>
        /// A saved Width of -1 means there are no saved bounds, and the window is centred.
        /// Otherwise each saved value is applied: Height skips 0, while Left and Top skip -1. The
        /// result is then clamped to at least 300 by 300 with a non-negative corner, so a saved
        /// Left of -50 becomes 0. A maximized window returns early and keeps its designer bounds.
        /// </summary>
        private void RestoreWindowBounds()
        {
            if (Settings.Default.Maximized)
            {
                this.WindowState = FormWindowState.Maximized;
                return;
            }
            if (Settings.Default.Width == -1)
            {
                this.CenterToScreen();
            }
            else
            {
                base.Width = Settings.Default.Width;
                if (Settings.Default.Height != 0)
                {
                    base.Height = Settings.Default.Height;
                }
                if (Settings.Default.Left != -1)
                {
                    base.Left = Settings.Default.Left;
                }
                if (Settings.Default.Top != -1)
                {
                    base.Top = Settings.Default.Top;
                }
                if (base.Width < 300)
                {
                    base.Width = 300;
                }
                if (base.Height < 300)
                {
                    base.Height = 300;
                }
                if (base.Left < 0)
                {
                    base.Left = 0;
                }
                if (base.Top < 0)
                {
                    base.Top = 0;
                }
            }
        }
        /// <summary>
        /// A maximized window saves its maximized bounds. RestoreWindowBounds then uses only the
        /// Maximized flag and ignores those bounds. Save() writes the settings to disk immediately.
        /// </summary>
        private void SaveWindowBounds()
        {
            Settings.Default.Maximized = (base.WindowState == FormWindowState.Maximized);
            Settings.Default.Left = base.Left;
            Settings.Default.Top = base.Top;
            Settings.Default.Width = base.Width;
            Settings.Default.Height = base.Height;
            Settings.Default.Save();
        }
        private void BuildLanguageMenu()
        {
            // LangDesc and LangImg must hold at least as many entries as LangCodes, because all
            // three are read at the same index.
            for (int i = 0; i < frmLanguage.LangCodes.Count; i++)
            {
                ToolStripMenuItem toolStripMenuItem = new ToolStripMenuItem();
                toolStripMenuItem.Text = frmLanguage.LangDesc[i];
                toolStripMenuItem.Tag = frmLanguage.LangCodes[i];
                toolStripMenuItem.Image = frmLanguage.LangImg[i];
                // The entry whose code equals the saved language starts checked.
                if (Settings.Default.Language == frmLanguage.LangCodes[i])
                {
                    toolStripMenuItem.Checked = true;
                }
                toolStripMenuItem.Click += new EventHandler(this.OnLanguageMenuClick);
                // Languages at indexes 0 to 24 go under languagesMenuItem and the rest under
                // moreLanguagesMenuItem. With 30 languages, five land in the second list.
                if (i < 25)
                {
                    this.languagesMenuItem.DropDownItems.Add(toolStripMenuItem);
                }
                else
                {
                    this.moreLanguagesMenuItem.DropDownItems.Add(toolStripMenuItem);
                }
            }
        }
        private void OnLanguageMenuClick(object sender, System.EventArgs e)
        {
            ToolStripMenuItem toolStripMenuItem = (ToolStripMenuItem)sender;
            // The code is read from the Tag that BuildLanguageMenu set.
            string text = toolStripMenuItem.Tag.ToString();
            this.ApplyLanguage(text);
            // Both drop-downs are walked because the clicked entry can sit in either. The casts
            // expect every drop-down item to be a ToolStripMenuItem; any other item type would
            // throw InvalidCastException.
            for (int i = 0; i < this.languagesMenuItem.DropDownItems.Count; i++)
            {
                ToolStripMenuItem toolStripMenuItem2 = (ToolStripMenuItem)this.languagesMenuItem.DropDownItems[i];
                if (toolStripMenuItem2 == toolStripMenuItem)
                {
                    toolStripMenuItem2.Checked = true;
                }
                else
                {
                    toolStripMenuItem2.Checked = false;
                }
            }
            for (int j = 0;j < this.moreLanguagesMenuItem.DropDownItems.Count; j++)
            {
                ToolStripMenuItem toolStripMenuItem2 = (ToolStripMenuItem)this.moreLanguagesMenuItem.DropDownItems[j];
                if (toolStripMenuItem2 == toolStripMenuItem)
                {
                    toolStripMenuItem2.Checked = true;
                }
                else
                {
                    toolStripMenuItem2.Checked = false;
                }
            }
        }
        /// <summary>
        /// Stores the code, calls frmLanguage.SetLanguage, saves the settings and shows a message,
        /// then calls Application.Exit. isPaused is reset in finally even if a step throws.
        /// </summary>
        private void ApplyLanguage(string languageCode)
        {
            try
            {
                this.isPaused = true;
                Settings.Default.Language = languageCode;
                frmLanguage.SetLanguage();
                Settings.Default.Save();
                DialogHelper.ShowMessage(StringTable.Get(15274));
                Application.Exit();
            }
            finally
            {
                this.isPaused = false;
            }
        }
        private void StopTimers(object sender, System.EventArgs e)
        {
            // Only timer1 and timer2 are stopped here; timer3 is left as it is.
            this.timer2.Enabled = false;
            this.timer1.Enabled = false;
        }
        private void ExitApplication(object sender, System.EventArgs e)
        {
            // Environment.Exit ends the process at once with code 0. Unlike Application.Exit, it
            // gives forms no chance to run their closing events.
            Environment.Exit(0);
        }
        private void OnTimer3Tick(object sender, System.EventArgs e)
        {
            try
            {
                LicenseValidator.ValidateLicense();
            }
            catch (Exception ex)
            {
                // Mono's timer does not hand a Tick's exception on to Application.ThreadException.
                Application.OnThreadException(ex);
                return;
            }
            // The timer is disabled only after ValidateLicense returns. If that call throws, the
            // timer stays enabled and ticks again.
            this.timer3.Enabled = false;
        }
        private void OpenWebsiteLink(object sender, System.EventArgs e)
        {
            Process.Start(DialogHelper.WebsiteUrl);
        }
        private void ShowAdeiaDialog(object sender, System.EventArgs e)
        {
            frmAdeia frmAdeia = new frmAdeia();
            frmAdeia.ShowDialog();
        }
        private void OnFormLoad(object sender, System.EventArgs e)
        {
            // Controls are initialised before startup arguments are queued, so rows from AddPaths
            // land in the table already bound to the grid.
            this.InitializeMainForm();
            if (Settings.Default.CheckWeek)
            {
                // The weekly version check starts only when the CheckWeek setting is on.
                UpdateHelper.InitializeCheckVersionWeek();
            }
            if (DialogHelper.StartupArgs != null)
            {
                this.AddPaths(DialogHelper.StartupArgs);
            }
            // Runs again after startup rows may have been added.
            this.ResizeControls();
        }
        /// <summary>
        /// Paths that are neither an existing file nor an existing directory are skipped without
        /// notice. Folders go to AddFolder with no password, so its subfolder question can appear
        /// unless SilentAdd is set.
        /// </summary>
        private void AddPaths(string[] paths)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                for (int i = 0; i < paths.Length; i++)
                {
                    if (File.Exists(paths[i]))
                    {
                        this.AddFile(paths[i]);
                    }
                    else if (Directory.Exists(paths[i]))
                    {
                        this.AddFolder(paths[i]);
                    }
                }
            }
            finally
            {
                // Restored in finally, so the cursor returns to normal even if adding a file or
                // folder throws.
                this.Cursor = null;
            }
        }
        private void OpenSupportPage(object sender, System.EventArgs e)
        {
            Process.Start(DialogHelper.SupportUrl);
        }
        private void OpenHelpLink(object sender, System.EventArgs e)
        {
            // Process.Start with a plain string hands it to the shell, which opens it with the
            // registered default handler.
            Process.Start(StringTable.Get(15339));
        }
        private void OpenFollowUsLink(object sender, System.EventArgs e)
        {
            Process.Start(StringTable.Get(15420));
        }
        private void ShowAboutDialog(object sender, System.EventArgs e)
        {
            frmAbout frmAbout = new frmAbout();
            DialogResult dialogResult = frmAbout.ShowDialog();
        }
        private void OpenFeedbackEmail(object sender, System.EventArgs e)
        {
            // HttpUtility.UrlEncode escapes the subject before it is appended, turning spaces into
            // '+' signs.
            Process.Start(StringTable.Get(15570) + System.Web.HttpUtility.UrlEncode(DialogHelper.FeedbackSubject));
        }
        private void OpenDocumentationLink(object sender, System.EventArgs e)
        {
            Process.Start(StringTable.Get(15687));
        }
        private void OpenProductLink(object sender, System.EventArgs e)
        {
            Process.Start(StringTable.Get(10777));
        }
        private void CheckForUpdates(object sender, System.EventArgs e)
        {
            UpdateHelper.CheckVersion(false);
        }
        /// <summary>
        /// Any exception from Application.Exit is discarded, so this menu command never reports an
        /// error.
        /// </summary>
        private void ExitApplicationSafely(object sender, System.EventArgs e)
        {
            try
            {
                Application.Exit();
            }
            catch
            {
            }
        }
    }
}
