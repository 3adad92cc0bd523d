/*
 * Handles the main form's image choices and the background replacement run. The browse and refresh
 * handlers keep each target or source path combo in step with its preview box, and SaveSettings
 * writes all options to Properties.Settings.Default when the form closes. ProcessDocuments runs on
 * a BackgroundWorker: it copies each listed document to its output path and applies every rule in
 * ImageReplaces to it, then applies each from-to rule to the images it lists, and finally restores
 * saved file dates. OnReplaceProgressChanged turns the worker's reports into file-name and
 * progress-bar updates on frmProgress.Instance.
 */
using Launcher;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace DocumentLogoReplacer
{
    public partial class frmMain : CustomForm
    {
        /// <summary>
        /// Copies the current choices into the settings as the form closes; a combo with nothing
        /// selected stores -1 as its index.
        /// </summary>
        private void SaveSettings(object sender, FormClosingEventArgs e)
        {
            Properties.Settings.Default.ImageStartEnd = comboStartEnd.SelectedIndex;
            Properties.Settings.Default.ImageStartEnd2 = comboStartEnd2.SelectedIndex;
            Properties.Settings.Default.ImageStartEnd3 = comboStartEnd3.SelectedIndex;
            Properties.Settings.Default.Header = checkHeader.Checked;
            Properties.Settings.Default.Footer = checkFooter.Checked;
            Properties.Settings.Default.Body = checkBody.Checked;
            Properties.Settings.Default.FromTo = checkFromTo.Checked;

            Properties.Settings.Default.ToImage = cmbToImage.Text;
            Properties.Settings.Default.ToImage2 = cmbToImage2.Text;
            Properties.Settings.Default.ToImage3 = cmbToImage3.Text;
            Properties.Settings.Default.ToImage4 = cmbToImage4.Text;
            Properties.Settings.Default.FromImage = cmbFromImage.Text;
            // The numeric fields hold decimals; the cast drops any fraction before storing.
            Properties.Settings.Default.Order1 = (int)numericOrder1.Value;
            Properties.Settings.Default.Order2 = (int)numericOrder2.Value;
            Properties.Settings.Default.Order3 = (int)numericOrder3.Value;
            Properties.Settings.Default.ImageType = comboImageType.SelectedIndex;
            Properties.Settings.Default.ImageType2 = comboImageType2.SelectedIndex;
            Properties.Settings.Default.ImageType3 = comboImageType3.SelectedIndex;
            // ProcessDocuments reads KeepFolderStructure, KeepCreationDate and
            // KeepLastModificationDate from these settings, not from the menu items.
            Properties.Settings.Default.KeepBackup = menuKeepBackup.Checked;
            Properties.Settings.Default.ExploreDocumentOnFinish = menuExploreDocumentOnFinish.Checked;
            Properties.Settings.Default.CheckWeek = menuCheckWeek.Checked;
            Properties.Settings.Default.KeepCreationDate = menuKeepCreationDate.Checked;
            Properties.Settings.Default.KeepLastModificationDate = menuKeepLastModificationDate.Checked;
            Properties.Settings.Default.ShowMessageOnSucess = menuShowMessageOnSuccess.Checked;
            Properties.Settings.Default.KeepFolderStructure = menuKeepFolderStructure.Checked;
            Properties.Settings.Default.OutputFolderIndex = cmbOutputDir.SelectedIndex;
            SaveWindowBounds();
        }

        private void OnFooterOrderLabelClick(object sender, EventArgs e)
        {

        }

        private void OnFooterPreviewClick(object sender, EventArgs e)
        {

        }

        private void OnFooterToImageLabelClick(object sender, EventArgs e)
        {

        }

        private void OnFooterStartEndChanged(object sender, EventArgs e)
        {

        }

        private void OnFooterOrderChanged(object sender, EventArgs e)
        {

        }

        private void OnTopLineLoad(object sender, EventArgs e)
        {

        }

        private void OnHeaderStartEndChanged(object sender, EventArgs e)
        {

        }

        private void OnResetClicked(object sender, EventArgs e)
        {

        }

        private void BrowseToImage(object sender, EventArgs e)
        {
            // All five browse handlers share OpenImagesDialogDirectory, so the picker opens in
            // whichever folder any of them used last.
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = DialogHelper.ImagesDialogFilter;
            if (Properties.Settings.Default.OpenImagesDialogDirectory != string.Empty)
            {
                dlg.InitialDirectory = Properties.Settings.Default.OpenImagesDialogDirectory;
            }
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // Choosing a file switches the header option on; cancelling the dialog changes
                // nothing.
                checkHeader.Checked = true;

                this.cmbToImage.Text = dlg.FileName;
                // Each browse handler records its file through its own ImageLoader method.
                ImageLoader.AddRecentHeaderImage(dlg.FileName);

                // The folder is remembered before the preview loads, so it is kept even when the
                // file fails to open as an image.
                Properties.Settings.Default.OpenImagesDialogDirectory = Path.GetDirectoryName(dlg.FileName);

                try
                {
                    // The preview is cleared first, so a file that Image.FromFile rejects leaves
                    // an empty box rather than the previous picture; the empty catch swallows that
                    // failure.
                    pictureBoxToImage.Image = null;
                    Image img = Image.FromFile(dlg.FileName);
                    if (img != null)
                    {
                        pictureBoxToImage.Image = img;
                    }

                }
                catch { }
            }
        }

        private void BrowseToImage2(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = DialogHelper.ImagesDialogFilter;
            if (Properties.Settings.Default.OpenImagesDialogDirectory != string.Empty)
            {
                dlg.InitialDirectory = Properties.Settings.Default.OpenImagesDialogDirectory;
            }
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // Same steps as BrowseToImage, for the footer image, checkFooter and
                // pictureBoxToImage2.
                checkFooter.Checked = true;

                this.cmbToImage2.Text = dlg.FileName;
                ImageLoader.AddRecentFooterImage(dlg.FileName);

                Properties.Settings.Default.OpenImagesDialogDirectory = Path.GetDirectoryName(dlg.FileName);

                try
                {
                    pictureBoxToImage2.Image = null;
                    Image img = Image.FromFile(dlg.FileName);
                    if (img != null)
                    {
                        pictureBoxToImage2.Image = img;
                    }
                }
                catch { }
            }
        }

        private void BrowseToImage3(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = DialogHelper.ImagesDialogFilter;
            if (Properties.Settings.Default.OpenImagesDialogDirectory != string.Empty)
            {
                dlg.InitialDirectory = Properties.Settings.Default.OpenImagesDialogDirectory;
            }
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // Same steps for the body image, ticking checkBody.
                checkBody.Checked = true;

                this.cmbToImage3.Text = dlg.FileName;

                ImageLoader.AddRecentBodyImage(dlg.FileName);

                Properties.Settings.Default.OpenImagesDialogDirectory = Path.GetDirectoryName(dlg.FileName);

                try
                {
                    pictureBoxToImage3.Image = null;
                    Image img = Image.FromFile(dlg.FileName);
                    if (img != null)
                    {
                        pictureBoxToImage3.Image = img;
                    }
                }
                catch { }
            }
        }

        private void BrowseToImage4(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = DialogHelper.ImagesDialogFilter;
            if (Properties.Settings.Default.OpenImagesDialogDirectory != string.Empty)
            {
                dlg.InitialDirectory = Properties.Settings.Default.OpenImagesDialogDirectory;
            }
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // Both the replacement picker and the source picker tick checkFromTo.
                checkFromTo.Checked = true;

                this.cmbToImage4.Text = dlg.FileName;
                ImageLoader.AddRecentToImage(dlg.FileName);

                Properties.Settings.Default.OpenImagesDialogDirectory = Path.GetDirectoryName(dlg.FileName);

                try
                {
                    pictureBoxToImage4.Image = null;
                    Image img = Image.FromFile(dlg.FileName);
                    if (img != null)
                    {
                        pictureBoxToImage4.Image = img;
                    }
                }
                catch { }
            }
        }

        private void BrowseFromImage(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = DialogHelper.ImagesDialogFilter;
            if (Properties.Settings.Default.OpenImagesDialogDirectory != string.Empty)
            {
                dlg.InitialDirectory = Properties.Settings.Default.OpenImagesDialogDirectory;
            }
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                checkFromTo.Checked = true;

                this.cmbFromImage.Text = dlg.FileName;
                ImageLoader.AddRecentFromImage(dlg.FileName);

                Properties.Settings.Default.OpenImagesDialogDirectory = Path.GetDirectoryName(dlg.FileName);

                try
                {
                    pictureBoxFromImage.Image = null;
                    Image img = Image.FromFile(dlg.FileName);
                    if (img != null)
                    {
                        pictureBoxFromImage.Image = img;
                    }
                }
                catch { }
            }
        }

        private void RefreshToImagePreview(object sender, EventArgs e)
        {
            // Reloads the preview from whatever path the combo now holds; a missing file clears
            // it, and an existing file that is not a readable image also ends with an empty box.
            if (System.IO.File.Exists(cmbToImage.Text))
            {
                try
                {
                    pictureBoxToImage.Image = null;
                    Image img = Image.FromFile(cmbToImage.Text);
                    if (img != null)
                    {
                        pictureBoxToImage.Image = img;
                    }
                }
                catch { }
            }
            else
            {
                pictureBoxToImage.Image = null;
            }
        }

        private void RefreshToImage2Preview(object sender, EventArgs e)
        {
            // Same check-and-load steps for the footer combo.
            if (System.IO.File.Exists(cmbToImage2.Text))
            {
                try
                {
                    pictureBoxToImage2.Image = null;
                    Image img = Image.FromFile(cmbToImage2.Text);
                    if (img != null)
                    {
                        pictureBoxToImage2.Image = img;
                    }
                }
                catch { }
            }
            else
            {
                pictureBoxToImage2.Image = null;
            }
        }

        private void RefreshToImage3Preview(object sender, EventArgs e)
        {
            if (System.IO.File.Exists(cmbToImage3.Text))
            {
                try
                {
                    pictureBoxToImage3.Image = null;
                    Image img = Image.FromFile(cmbToImage3.Text);
                    if (img != null)
                    {
                        pictureBoxToImage3.Image = img;
                    }
                }
                catch { }
            }
            else
            {
                pictureBoxToImage3.Image = null;
            }

        }

        private void RefreshToImage4Preview(object sender, EventArgs e)
        {
            if (System.IO.File.Exists(cmbToImage4.Text))
            {
                try
                {
                    pictureBoxToImage4.Image = null;
                    Image img = Image.FromFile(cmbToImage4.Text);
                    if (img != null)
                    {
                        pictureBoxToImage4.Image = img;
                    }
                }
                catch { }
            }
            else
            {
                pictureBoxToImage4.Image = null;
            }
        }

        private void OnFromImagePreviewClick(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Same check-and-load steps for the source image combo.
        /// </summary>
        private void RefreshFromImagePreview(object sender, EventArgs e)
        {
            if (System.IO.File.Exists(cmbFromImage.Text))
            {
                try
                {
                    pictureBoxFromImage.Image = null;
                    Image img = Image.FromFile(cmbFromImage.Text);
                    if (img != null)
                    {
                        pictureBoxFromImage.Image = img;
                    }
                }
                catch { }
            }
            else
            {
                pictureBoxFromImage.Image = null;
            }
        }

        /// <summary>
        /// Stop, cancel and pause are checked once per document in the first pass and once per rule
        /// in the second, never between the rules of one document or the images of one rule.
        /// </summary>
        private void ProcessDocuments(object sender, DoWorkEventArgs e)
        {
            // Pause state and supported extensions are reset before the passes and again after
            // them.
            ProcessingState.ResetPause();
            ProcessingState.InitSupportedExtensions();

            // These three lists gain one entry per row in row order, so index i in each refers to
            // row i of dt in the final pass.
            List<DateTime> creationDates = new List<DateTime>();
            List<DateTime> modificationDates = new List<DateTime>();
            List<string> outputFiles = new List<string>();

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // A stop or cancel returns at once, leaving later rows unprocessed and skipping
                // the date pass.
                if (OperationStopped || mainWorker.CancellationPending)
                {
                    return;
                }

                // Waits here while paused, pumping messages with DoEvents, and continues with the
                // same row once OperationPaused clears.
                while (OperationPaused)
                {
                    Application.DoEvents();
                }

                // A progress value of -1 carries the document path as user state;
                // OnReplaceProgressChanged shows its file name instead of stepping the bar.
                mainWorker.ReportProgress(-1, dt.Rows[i][StringTable.Get(14336)].ToString());

                string f = dt.Rows[i][StringTable.Get(14336)].ToString();

                FileInfo fi = new FileInfo(f);

                // Dates are read from the source before anything is copied or changed, so the
                // final pass can put them back.
                DateTime creationDate = fi.CreationTime;
                DateTime modificationDate = fi.LastWriteTime;
                
                creationDates.Add(creationDate);
                modificationDates.Add(modificationDate);

                string oldRoot = dt.Rows[i][StringTable.Get(14396)].ToString();

                string outputFile = "";

                // The output path follows outputDirText: text matching StringTable.Get(14552) puts
                // the result beside the source with the StringTable.Get(15760) text before the
                // extension; a StringTable.Get(15779) prefix appends the rest of the text to the
                // source's folder, joined by StringTable.Get(11961); StringTable.Get(14599) writes
                // over the source; anything else is taken as a target folder.
                if (outputDirText.Trim() == ErrorFormatter.Format(StringTable.Get(14552)))
                {
                    string dir = Path.GetDirectoryName(f);
                    outputFile = Path.Combine(dir, Path.GetFileNameWithoutExtension(f) + StringTable.Get(15760) + Path.GetExtension(f));
                }
                else if (outputDirText.StartsWith(ErrorFormatter.Format(StringTable.Get(15779)) + StringTable.Get(13794)))
                {
                    string rootpart = ErrorFormatter.Format(StringTable.Get(15779)) + StringTable.Get(13794);
                    int len = rootpart.Length;
                    string part = outputDirText.Substring(len);
                    outputFile = Path.Combine(Path.GetDirectoryName(f) + StringTable.Get(11961) + part, Path.GetFileName(f));
                }
                else if (outputDirText.Trim() == ErrorFormatter.Format(StringTable.Get(14599)))
                {
                    outputFile = f;
                }
                else
                {
                    // Structure is kept only with a root for the row and the option set; the
                    // source folder must begin with oldRoot, whose length is cut off. With root
                    // C:\Docs, source C:\Docs\A\b.docx and folder D:\Out, partToAdd is \A and the
                    // result is D:\Out\A\b.docx.
                    if (oldRoot != string.Empty && Properties.Settings.Default.KeepFolderStructure)
                    {
                        string partToAdd = Path.GetDirectoryName(f).Substring(oldRoot.Length);
                        string p = outputDirText + partToAdd;
                        outputFile = Path.Combine(p, Path.GetFileName(f));

                        if (!Directory.Exists(Path.GetDirectoryName(outputFile)))
                        {
                            System.IO.Directory.CreateDirectory(Path.GetDirectoryName(outputFile));
                        }
                    }
                    else
                    {
                        outputFile = Path.Combine(outputDirText, Path.GetFileName(f));
                    }
                }

                // The backup is the untouched source copied beside it with .BAK appended,
                // replacing any earlier backup, made before any rule runs.
                if (backupEnabled)
                {
                    // keep backup
                    System.IO.File.Copy(f, Path.Combine(Path.GetDirectoryName(f), Path.GetFileName(f) + ".BAK"), true);
                }

                // The rules work on the output document, which starts as a copy of the source.
                if (outputFile != f)
                {
                    // CreateDirectory does nothing when the folder exists; the copy overwrites an
                    // earlier output.
                    Directory.CreateDirectory(Path.GetDirectoryName(outputFile));
                    File.Copy(f, outputFile, true);
                }
                // Added even when the output is the source itself, keeping outputFiles aligned
                // with the rows.
                outputFiles.Add(outputFile);

                for (int d = 0; d < ImageReplaces.Count; d++)
                {
                    // err is cleared before each call, so anything in it afterwards came from this
                    // rule and document; a non-empty message joins Err behind a separator.
                    ImageReplaces[d].err = "";

                    // Each rule gets the source path and the output copy.
                    ImageReplaces[d].PerformReplace(dt.Rows[i][StringTable.Get(14336)].ToString(), outputFile);

                    if (ImageReplaces[d].err != string.Empty)
                    {
                        Err += ImageReplaces[d].err + "\r\n\r\n-------------\r\n\r\n";
                    }
                    // One bar step per rule per document; with 4 documents and 2 rules this pass
                    // makes 8 steps.
                    mainWorker.ReportProgress(0);
                }
            }

            // The from-to rules run after all documents, over their own lists of images, each of
            // which carries the Word file it came from.
            for (int i = 0; i < ImageReplacesFromTo.Count; i++)
            {
                if (OperationStopped || mainWorker.CancellationPending)
                {
                    return;
                }

                while (OperationPaused)
                {
                    Application.DoEvents();
                }

                for (int s = 0; s < ImageReplacesFromTo[i].FromToWordImages.Count; s++)
                {
                    // The name shown is the Word document holding this image, so it repeats for
                    // images from one file.
                    mainWorker.ReportProgress(-1, ImageReplacesFromTo[i].FromToWordImages[s].WordFilepath);

                    // err is cleared and checked around each image, as in the first pass.
                    ImageReplacesFromTo[i].err = "";

                    ImageReplacesFromTo[i].PerformReplace(ImageReplacesFromTo[i].FromToWordImages[s]);

                    if (ImageReplacesFromTo[i].err != string.Empty)
                    {
                        Err += ImageReplacesFromTo[i].err + "\r\n\r\n-------------\r\n\r\n";
                    }

                    mainWorker.ReportProgress(0);
                }
            }

            ProcessingState.InitSupportedExtensions();
            ProcessingState.ResetPause();


            // Reached only when neither loop returned early; restoring after all rules have run
            // keeps their writes from overwriting the saved dates.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                string fw = outputFiles[i];

                FileInfo fi = new FileInfo(fw);

                if (Properties.Settings.Default.KeepCreationDate)
                {
                    // Dates go on the output file; when the output is the source itself, it gets
                    // back its own original dates.
                    fi.CreationTime = creationDates[i];
                }

                if (Properties.Settings.Default.KeepLastModificationDate)
                {
                    fi.LastWriteTime = modificationDates[i];
                }
            }
        }

        private void OnReplaceProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // -1 marks a file-name update; any other value advances the bar by one.
            if (e.ProgressPercentage == -1)
            {
                // File
                frmProgress.Instance.lblOutputFile.Text = Path.GetFileName(e.UserState.ToString());
            }
            else
            {
                // The bar stops at Maximum because setting Value above it throws: at Maximum 8 and
                // Value 8, a further step is ignored.
                if (frmProgress.Instance.progressBar1.Value + 1 > frmProgress.Instance.progressBar1.Maximum)
                {

                }
                else
                {
                    frmProgress.Instance.progressBar1.Value++;
                }
            }
        }

        private void OnReplaceCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
        }
    }
}
