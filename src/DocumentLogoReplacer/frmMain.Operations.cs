/*
 * Runs the main window's batch operations on the documents listed in the grid's data table.
 * RunReplacement and ExtractAllDocuments each check the form, size a progress dialog, disable the
 * controls and start a BackgroundWorker. They then pump UI messages until the worker finishes and
 * report a stop, collected errors or success. During extraction, the progress handler finds
 * duplicate images by comparing their bytes in a temporary folder and groups matches into one
 * from-to control. Controls given a target image become from-to replacements in the next run, and
 * OperationStopped, OperationPaused and Err carry state between the UI and the workers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using DocumentLogoReplacer.Properties;
using Launcher;

namespace DocumentLogoReplacer
{
    public partial class frmMain : CustomForm
    {
        private void RunReplacement(object o, EventArgs e)
        {
            // Menu check states are copied into settings before any check, so they are kept even
            // when the run is refused below.
            Settings.Default.KeepCreationDate = menuKeepCreationDate.Checked;
            Settings.Default.KeepLastModificationDate = menuKeepLastModificationDate.Checked;
            Settings.Default.ShowMessageOnSucess = menuShowMessageOnSuccess.Checked;
            // An empty grid ends the run before any shared state is reset.
            if (this.filesGrid.Rows.Count == 0)
            {
                DialogHelper.ShowMessage(StringTable.Get(15807));
                return;
            }

            // Both flags are shared with the background worker, and clearing them here lets a new
            // run start after an earlier stop or pause.
            OperationStopped = false;
            OperationPaused = false;

            // Rules are rebuilt from the current form state on every run, so nothing from a
            // previous run carries over.
            ImageReplaces.Clear();
            ImageReplacesFromTo.Clear();

            if (this.checkHeader.Checked)
            {
                ImageReplace imgReplace = new ImageReplace();
                imgReplace.ReplaceType = ImageReplace.ReplaceTypeEnum.Header;
                imgReplace.ToFilepath = this.cmbToImage.Text;
                // Combo index 0 matches inline and floating shapes alike, and any other index
                // restricts matching to inline shapes.
                imgReplace.ImageType = comboImageType.SelectedIndex == 0 
                        ? ImageReplace.ImageTypeEnum.Both 
                        : ImageReplace.ImageTypeEnum.InlineShape;
                imgReplace.FromImageOrder = (int)numericOrder1.Value;
                // FromStart is true only when the first entry of the start/end combo is chosen,
                // and FromImageOrder then counts from that end.
                imgReplace.FromStart = comboStartEnd.SelectedIndex == 0;
                this.ImageReplaces.Add(imgReplace);
            }

            if (this.checkFooter.Checked)
            {
                ImageReplace imgReplace = new ImageReplace();
                imgReplace.ReplaceType = ImageReplace.ReplaceTypeEnum.Footer;
                imgReplace.ImageType = comboImageType2.SelectedIndex == 0
                        ? ImageReplace.ImageTypeEnum.Both
                        : ImageReplace.ImageTypeEnum.InlineShape;
                imgReplace.ToFilepath = this.cmbToImage2.Text;
                imgReplace.FromImageOrder = (int)numericOrder2.Value;
                imgReplace.FromStart = comboStartEnd2.SelectedIndex == 0;
                this.ImageReplaces.Add(imgReplace);
            }

            if (this.checkBody.Checked)
            {
                ImageReplace imgReplace = new ImageReplace();
                imgReplace.ReplaceType = ImageReplace.ReplaceTypeEnum.Body;
                imgReplace.ImageType = comboImageType3.SelectedIndex == 0
                        ? ImageReplace.ImageTypeEnum.Both
                        : ImageReplace.ImageTypeEnum.InlineShape;
                imgReplace.ToFilepath = this.cmbToImage3.Text;
                imgReplace.FromImageOrder = (int)numericOrder3.Value;
                imgReplace.FromStart = comboStartEnd3.SelectedIndex == 0;
                this.ImageReplaces.Add(imgReplace);
            }

            // Target files are checked only after all rules are built, and the first missing one,
            // in header, footer, body order, shows its own message and ends the run.
            if (this.checkHeader.Checked && !File.Exists(cmbToImage.Text))
            {
                DialogHelper.ShowMessage(StringTable.Get(15864));
                return;
            }
            else if (this.checkFooter.Checked && !File.Exists(cmbToImage2.Text))
            {
                DialogHelper.ShowMessage(StringTable.Get(15955));
                return;
            }
            else if (this.checkBody.Checked && !File.Exists(cmbToImage3.Text))
            {
                DialogHelper.ShowMessage(StringTable.Get(16046));
                return;
            }

            bool fromToReplace = false;
            int progressMax = 0;

            if (this.checkHeader.Checked || this.checkFooter.Checked || this.checkBody.Checked)
            {
                // This adds one step per document per area rule, e.g. 10 grid rows with header and
                // body checked gives 20.
                progressMax += (this.dt.Rows.Count * this.ImageReplaces.Count);
            }

            // Only mapping controls with a chosen target image become replacements, and each adds
            // one step per word image it holds, so one mapping with 3 images brings the example
            // above to 23.
            foreach (ucFromImageToImage ucFromToImage in logosFlowPanel.Controls)
            {
                if (ucFromToImage.ToImageFilepath != String.Empty)
                {
                    fromToReplace = true;
                    this.ImageReplacesFromTo.Add(new ImageReplaceFromTo() { 
                        FromToWordImages = ucFromToImage.FromToWordImages,
                        ToFilepath=ucFromToImage.ToImageFilepath,
                        FromStart = true
                    });
                    progressMax += ucFromToImage.FromToWordImages.Count;
                }
            }

            // The run needs at least one area rule or one mapping with a target.
            if (!this.checkHeader.Checked && !this.checkFooter.Checked && !this.checkBody.Checked && !fromToReplace)
            {
                DialogHelper.ShowMessage(StringTable.Get(16151));
                return;
            }

            try
            {
                outputDirText = this.cmbOutputDir.Text;
                backupEnabled = this.menuKeepBackup.Checked;
                
                FirstOutputDocument = "";
                frmProgress progress = new frmProgress();
                progress.progressBar1.Maximum = progressMax;
                progress.progressBar1.Value = 0;
                progress.timTime.Enabled = true;

                Err = "";

                // Controls stay disabled until the finally block enables them again, even when an
                // exception is thrown.
                SetControlsEnabled(false);
                
                progress.Show(this);
                ProcessingState.QuitWord();
                ProcessingState.ReleaseWord();
                // The loop blocks this method until the worker ends, while DoEvents keeps the
                // progress dialog and its stop and pause controls responsive, so the finally block
                // runs only after the work is done.
                mainWorker.RunWorkerAsync();
                while (mainWorker.IsBusy)
                {
                    Application.DoEvents();
                }
            }
            finally
            {
                // The progress dialog is reached through its static Instance rather than the local
                // variable, and it is closed only if still open.
                if (frmProgress.Instance != null && !frmProgress.Instance.IsDisposed)
                {
                    frmProgress.Instance.Close();
                }
                ProcessingState.QuitWord();
                ProcessingState.ReleaseWord();
                SetControlsEnabled(true);

                // Only one outcome message is shown: a stop wins over collected errors, and errors
                // win over the optional success message.
                if (OperationStopped)
                {
                    DialogHelper.ShowMessage(StringTable.Get(16244));
                }
                else if (this.Err != String.Empty)
                {
                    frmMessage msg = new frmMessage();
                    msg.lblMsg.Text = ErrorFormatter.Format(StringTable.Get(16283));
                    msg.txtMsg.Text = this.Err;
                    DialogResult dr = msg.ShowDialog(this);
                }
                else if(Settings.Default.ShowMessageOnSucess)
                {
                    DialogHelper.ShowMessage(StringTable.Get(16350));
                }

                if (this.menuExploreDocumentOnFinish.Checked)
                {
                    OpenOutputDocument();
                }

                if (frmAbout.LDT == string.Empty && frmAbout.lstbufluf.Count >= frmAbout.bufluf.Length)
                {
                    frmPleaseBuy frm = new frmPleaseBuy();
                    DialogResult dr = frm.ShowDialog(this);
                }
            }
        }

        private void OpenOutputDocument()
        {
            // FirstOutputDocument is reset to empty at the start of each RunReplacement.
            string dir = FirstOutputDocument;

            // The shell starts the table's program with the table's format string filled with this
            // path, the same pair of entries that ShowSelectedInFolder and ShowSelectedInExplorer
            // use.
            string argument = string.Format(StringTable.Get(16419), dir);
            ProcessStartInfo start = new ProcessStartInfo();
            start.FileName = StringTable.Get(16456);
            start.UseShellExecute = true;

            start.Arguments = argument;
            Process.Start(start);
        }

        private void OnOutputDirChanged(object o, EventArgs e)
        {
            // The backup option is hidden by default and shown again only for index 1.
            menuKeepBackup.Visible = false;

            // Index 4 is refused: after the message the combo returns to the index stored in
            // settings.
            if (cmbOutputDir.SelectedIndex == 4)
            {
                DialogHelper.ShowMessage(StringTable.Get(16473));
                cmbOutputDir.SelectedIndex = Settings.Default.OutputFolderIndex;
            }
            else if (cmbOutputDir.SelectedIndex == 2)//New Subfolder
            {
                frmOutputSubFolder frm = new frmOutputSubFolder();
                // Cancelling the dialog returns without calling SetOutputDir.
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    // The output text is the formatted prefix, another table entry and the typed
                    // name, and ShowSelectedInFolder gets the name back by stripping that prefix.
                    OutputLocations.SetOutputDir(ErrorFormatter.Format(StringTable.Get(15779)) + StringTable.Get(13794) + frm.txtSubfolder.Text);
                }
                else
                    return;
            }
            else if (cmbOutputDir.SelectedIndex == 1)
            {
                menuKeepBackup.Visible = true;
            }
        }

        private void ShowSelectedInFolder(object o, EventArgs e)
        {
            // EndEdit commits any pending cell edit before the grid is read.
            filesGrid.EndEdit();

            if (this.dt.Rows.Count == 0)
            {
                DialogHelper.ShowMessage(StringTable.Get(16578));
                return;
            }


            String dir = "";
            String sel = "";
            String outputDir = "";

            // With nothing selected the first row is used, otherwise the row of the first selected
            // cell.
            if (filesGrid.SelectedCells.Count == 0)
            {
                sel = filesGrid.Rows[0].Cells[StringTable.Get(19946)].Value.ToString();
            }
            else
            {
                sel = filesGrid.SelectedCells[0].OwningRow.Cells[StringTable.Get(19946)].Value.ToString();
            }

            // The expected output path is rebuilt from the output combo text, e.g. for
            // C:\docs\a.docx in this mode it becomes C:\docs\a followed by a table entry and
            // .docx.
            if (Instance.cmbOutputDir.Text.Trim() == ErrorFormatter.Format(StringTable.Get(14552)))//Save copies When done In the Same folder
            {
                dir = Path.GetDirectoryName(sel);
                outputDir = Path.Combine(dir, Path.GetFileNameWithoutExtension(sel) + StringTable.Get(15760) + Path.GetExtension(sel));
            }
            else if (Instance.cmbOutputDir.Text.StartsWith(ErrorFormatter.Format(StringTable.Get(15779)) + StringTable.Get(13794)))//Save copies in subfolder XXX, in the same folder
            {
                // pLen is the length of the subfolder prefix, so Substring leaves only the typed
                // name, which is joined to the source directory through another table entry.
                int pLen = (ErrorFormatter.Format(StringTable.Get(15779)) + StringTable.Get(13794)).Length;
                String sub = Instance.cmbOutputDir.Text.Substring(pLen);

                outputDir = Path.Combine(Path.GetDirectoryName(sel)+StringTable.Get(11961) + sub, Path.GetFileName(sel));
            }
            else if (Instance.cmbOutputDir.Text.Trim() == ErrorFormatter.Format(StringTable.Get(14599)))//Overwrite source files
            {
                outputDir = sel;
            }
            else//A specific folder is selected
            {
                outputDir = Path.Combine(Instance.cmbOutputDir.Text, Path.GetFileName(sel));
            }

            // When neither a file nor a folder exists at the computed path, the containing
            // directory is shown instead.
            if (!File.Exists(outputDir))
            {
                if (!Directory.Exists(outputDir))
                {
                    outputDir = Path.GetDirectoryName(outputDir);
                }
            }
            string argument = string.Format(StringTable.Get(16419), outputDir);
            ProcessStartInfo start = new ProcessStartInfo();
            start.FileName = StringTable.Get(16456);
            start.UseShellExecute = true;

            start.Arguments = argument;
            Process.Start(start);
        }

        private void BrowseOutputFolder(object o, EventArgs e)
        {
            FolderBrowserDialog dlg = new FolderBrowserDialog();

            // The dialog starts at the current output folder only when the text names an existing
            // directory.
            if (cmbOutputDir.Text != String.Empty && Directory.Exists(cmbOutputDir.Text))
            {
                dlg.SelectedPath = cmbOutputDir.Text;
            }

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                OutputLocations.SetOutputDir(dlg.SelectedPath);
            }
        }

        private void OnTabChanged(object o, EventArgs e)
        {
            // Extraction runs again only when tab index 2 is shown and ListChanged is set, and
            // clearing the flag keeps later tab switches from repeating it.
            if (mainTabControl.SelectedIndex == 2 && ListChanged)
            {
                ExtractAllDocuments(null, null);
                ListChanged = false;
            }
        }

        void ExtractImagesInBackground(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // This runs on logosWorker's thread, and a stop request is seen only between
            // documents, never during one extraction.
            for (int i = 0; i < this.dt.Rows.Count; i++)
            {
                if (OperationStopped || mainWorker.CancellationPending)
                    return;

                // While paused the loop spins here and pumps messages until OperationPaused is
                // cleared.
                while (OperationPaused)
                {
                    Application.DoEvents();
                }

                String filepath = this.dt.Rows[i][StringTable.Get(14336)].ToString();

                // Progress -1 carries the file path for display and progress 0 carries the
                // extracted image list, and HandleExtractionProgress tells the two apart by that
                // value.
                logosWorker.ReportProgress(-1, filepath);
                WordImageExtractor extractor = new WordImageExtractor();

                extractor.ExtractImages(filepath);
                // Extraction errors are appended to Err with a table entry after each, and the
                // document's images are still reported.
                if (extractor.err != String.Empty)
                {
                    Err = Err + extractor.err + StringTable.Get(14042);
                }                
                
                logosWorker.ReportProgress(0, extractor.ExtractedFromToWordImages);
            }
        }

        private void ExtractAllDocuments(object o, EventArgs e)
        {
            try
            {
                // Each extraction gets a new GUID-named folder under ExtractedImagesDir, so images
                // from earlier extractions are not compared with this one's.
                DialogHelper.TempFolder = Path.Combine(DialogHelper.ExtractedImagesDir, Guid.NewGuid().ToString());

                if (!Directory.Exists(DialogHelper.TempFolder))
                {
                    Directory.CreateDirectory(DialogHelper.TempFolder);
                }

                string[] files = Directory.GetFiles(DialogHelper.TempFolder);
                
                foreach (string f in files)
                {
                    File.Delete(f);
                }
                
                // Mapping controls are rebuilt from scratch, so targets chosen before an
                // extraction are dropped, and the old controls are disposed.
                while (this.logosFlowPanel.Controls.Count > 0) this.logosFlowPanel.Controls[0].Dispose();
                this.logosFlowPanel.Controls.Clear();

                OperationStopped = false;
                OperationPaused = false;

                frmProgress progress = new frmProgress();
                // One progress step per document matches the single 0-progress report per row in
                // ExtractImagesInBackground.
                progress.progressBar1.Maximum = this.dt.Rows.Count;
                progress.progressBar1.Value = 0;
                progress.timTime.Enabled = true;

                Err = "";

                SetControlsEnabled(false);                

                progress.Show(this);
                ProcessingState.QuitWord();
                ProcessingState.ReleaseWord();
                logosWorker.RunWorkerAsync();
                while (logosWorker.IsBusy)
                {
                    Application.DoEvents();
                }
            }
            finally
            {
                if (frmProgress.Instance != null && !frmProgress.Instance.IsDisposed)
                {
                    frmProgress.Instance.Close();
                }
                ProcessingState.QuitWord();
                ProcessingState.ReleaseWord();
                SetControlsEnabled(true);


                // Unlike RunReplacement, this shows no success message.
                if (OperationStopped)
                {
                    DialogHelper.ShowMessage(StringTable.Get(16244));
                }
                else if (this.Err != String.Empty)
                {
                    frmMessage msg = new frmMessage();
                    msg.lblMsg.Text = ErrorFormatter.Format(StringTable.Get(16668));
                    msg.txtMsg.Text = this.Err;
                    DialogResult dr = msg.ShowDialog(this);
                }
            }
        }

        private void HandleExtractionProgress(object sender, ProgressChangedEventArgs e)
        {
            if (e.ProgressPercentage == -1)
            {
                frmProgress.Instance.lblOutputFile.Text = Path.GetFileName(e.UserState.ToString());
            }
            else
            {
                // The bar moves forward by one but never past its Maximum.
                frmProgress.Instance.progressBar1.Value = (frmProgress.Instance.progressBar1.Value + 1 <= frmProgress.Instance.progressBar1.Maximum ? frmProgress.Instance.progressBar1.Value + 1 : frmProgress.Instance.progressBar1.Value);

                List<FromToWordImage> fWordImages = (List<FromToWordImage>)e.UserState;

                // The folder is listed once per report, so the list still holds files deleted in
                // earlier iterations, and AreFilesIdentical returns false for those because it
                // first checks that the second file exists.
                string[] outputFiles = Directory.GetFiles(DialogHelper.TempFolder);

                for (int j = 0; j < fWordImages.Count; j++)
                {
                    Boolean same = false;
                    String matchingFile = "";
                    for (int k = 0; k < outputFiles.Length; k++)
                    {
                        // An image is compared only with the files already shown, never with its
                        // own file or with those of the images still to come in this report.
                        if (!fWordImages.Skip(j).Any(w => w.ImageFilepath == outputFiles[k]))
                        {
                            // A duplicate file is deleted and its word image is attached to the
                            // control that already shows the matching file, e.g. two documents
                            // with the same logo end up as one control holding two word images.
                            if (AreFilesIdentical(fWordImages[j].ImageFilepath, outputFiles[k]))
                            {
                                File.Delete(fWordImages[j].ImageFilepath);
                                matchingFile = outputFiles[k];
                                same = true;
                                break;
                            }
                        }
                    }

                    if (!same)
                    {
                        ucFromImageToImage fromTo = new ucFromImageToImage(fWordImages[j].ImageFilepath);
                        // When this test holds, a flow break is set on the last existing control
                        // so the new control starts a new row.
                        if (logosFlowPanel.AutoScrollPosition.Y + fromTo.Width > logosFlowPanel.Width)
                        {
                            logosFlowPanel.SetFlowBreak(logosFlowPanel.Controls[logosFlowPanel.Controls.Count - 1], true);
                        }
                        fromTo.AddFromToWordImage(fWordImages[j]);
                        logosFlowPanel.Controls.Add(fromTo);
                    }
                    else
                    {
                        // Every control whose ImageFilepath equals the matching file receives the
                        // word image.
                        foreach (ucFromImageToImage loFromTo in logosFlowPanel.Controls)
                        {
                            if (loFromTo.ImageFilepath == matchingFile)
                            {
                                loFromTo.AddFromToWordImage(fWordImages[j]);
                            }
                        }
                    }
                }
            }
        }

        private bool AreFilesIdentical(string file1, string file2)
        {
            // Only file2 is checked for existence, and file1 is opened as given.
            if (!File.Exists(file2))
                return false;

            FileInfo f1 = new FileInfo(file1);
            FileInfo f2 = new FileInfo(file2);

            // Files of different length are rejected before any bytes are read.
            if (f1.Length != f2.Length)
            {
                return false;
            }


            using (FileStream fs1 = File.OpenRead(file1))
            {
                using (FileStream fs2 = File.OpenRead(file2))
                {
                    try
                    {
                        // Both files are read in 1024-byte chunks and compared chunk by chunk, and
                        // a read error counts as not identical.
                        byte[] fs1Buffer = new byte[1024];
                        byte[] fs2Buffer = new byte[1024];
                        while (fs1.Read(fs1Buffer, 0, fs1Buffer.Length) > 0)
                        {
                            if (fs2.Read(fs2Buffer, 0, fs2Buffer.Length) > 0)
                            {
                                for (int i = 0; i < fs1Buffer.Length; i++)
                                {
                                    if (fs1Buffer[i] != fs2Buffer[i])
                                    {
                                        return false;
                                    }
                                }
                            }
                            else
                            {
                                // Running out of data in the second file before the first means
                                // the files differ.
                                return false;
                            }
                        }
                    }
                    catch
                    {
                        return false;
                    }
                }
            }
            // This is reached when every chunk matched until the first file had no more data.
            return true;
        }

        private void HandleDragDrop(object sender, DragEventArgs e)
        {
            // Only file-drop data is handled: each path is added as a file, or as a folder if it
            // is a directory, and paths that are neither are skipped.
            if (e.Data.GetDataPresent(DataFormats.FileDrop, false) == true)
            {
                String[] objs = (String[])e.Data.GetData(DataFormats.FileDrop);
                int i = 0;
                while (i < objs.Length)
                {
                    try
                    {
                        this.Cursor = Cursors.WaitCursor;
                        if (File.Exists(objs[i]))
                        {
                            AddFile(objs[i]);
                        }
                        else if (Directory.Exists(objs[i]))
                        {
                            AddFolder(objs[i]);
                        }
                    }
                    finally
                    {
                        // The cursor is reset after each path, even when adding it throws.
                        this.Cursor = null;
                    }
                    i++;
                }
            }
        }

        private void HandleDragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop, false) == true)
            {
                // File drops are accepted with any effect on entry, and HandleDragOver then
                // narrows the effect to Copy when the source allows copying.
                e.Effect = DragDropEffects.All;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        private void HandleDragOver(object sender, DragEventArgs e)
        {
            if ((e.AllowedEffect & DragDropEffects.Copy) == DragDropEffects.Copy)
            {
                e.Effect = DragDropEffects.Copy;
            }
        }

        private void OpenSelectedDocument(object o, EventArgs e)
        {
            // Nothing happens when the grid has no current row.
            if (filesGrid.CurrentRow == null)
                return;
            
            // The path is read from the bound DataRow behind the current grid row, the same column
            // ExtractImagesInBackground reads.
            DataRowView drv = (DataRowView)filesGrid.CurrentRow.DataBoundItem;
            DataRow dr = drv.Row;
            String fName = dr[StringTable.Get(14336)].ToString();

            // The document is opened by the shell with its associated program.
            Process.Start(fName);
        }

        private void ShowSelectedInExplorer(object sender, EventArgs e)
        {
            // This reads the path as OpenSelectedDocument does and passes it to the shell through
            // the same format string and program entries as OpenOutputDocument.
            DataRowView drv = (DataRowView)filesGrid.CurrentRow.DataBoundItem;
            DataRow dr = drv.Row;
            String fName = dr[StringTable.Get(14336)].ToString();

            String dir = fName;
            String argument = string.Format(StringTable.Get(16419), dir);
            ProcessStartInfo start = new ProcessStartInfo();
            start.FileName = StringTable.Get(16456);
            start.UseShellExecute = true;

            start.Arguments = argument;
            Process.Start(start);
        }

        private void CopySelectedPath(object sender, EventArgs e)
        {
            DataRowView drv = (DataRowView)filesGrid.CurrentRow.DataBoundItem;
            DataRow dr = drv.Row;
            String fName = dr[StringTable.Get(14336)].ToString();

            // The clipboard is cleared first, so afterwards it holds only the path text.
            Clipboard.Clear();
            Clipboard.SetText(fName);
        }

        private void SelectCellUnderCursor(object sender, CancelEventArgs e)
        {
            // The mouse position is converted to grid coordinates so the cell under the cursor
            // becomes current before the event goes on.
            Point cursorPosition = this.filesGrid.PointToClient(new Point(Control.MousePosition.X, Control.MousePosition.Y));

            DataGridView.HitTestInfo ht = this.filesGrid.HitTest(cursorPosition.X, cursorPosition.Y);
            if (ht.Type == DataGridViewHitTestType.Cell)
            {
                this.filesGrid.CurrentCell = this.filesGrid.Rows[ht.RowIndex].Cells[ht.ColumnIndex];
            }

            // Cancelling when there is still no current row stops the event from going ahead with
            // no row to act on.
            if (this.filesGrid.CurrentRow == null)
            {
                e.Cancel = true;
            }
        }
    }
}
