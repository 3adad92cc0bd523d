/*
 * Holds and edits the main window's list of documents to process, kept in the DataTable dt that
 * the files grid shows through bound rows. Each add handler empties SilentAddErr first, adds
 * files, folders or the entries of a list file, and shows the collected text in one dialog if it
 * is no longer empty. ImportList parses a text file line by line into a path and an optional map,
 * resolving relative paths against the list file's folder. The remove and clear handlers change dt
 * and then set ListChanged, whose setter rewrites the row count in the status label. The remaining
 * fields hold the form's menus, tool strips, settings controls and background workers.
 */
namespace DocumentLogoReplacer {
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.IO;
    using System.Text;
    using System.Windows.Forms;
    using System.Threading;
    using Microsoft.Win32;
    using Launcher;

    public partial class frmMain : CustomForm
    {
        public frmMain()
        {
            InitializeComponent();
            // The five columns of dt take their names from the string table and are added in this
            // order before any row exists.
            dt.Columns.Add(StringTable.GetString(14319));
            dt.Columns.Add(StringTable.GetString(14361));
            dt.Columns.Add(StringTable.GetString(14336)); dt.Columns.Add(StringTable.GetString(14379));
            dt.Columns.Add(StringTable.GetString(14396));
            // Turned off so the grid shows only its own declared columns instead of generating one
            // per column of dt.
            filesGrid.AutoGenerateColumns=false;
            // Publishes the form through the static Instance field; constructing another frmMain
            // replaces it.
            Instance=this;          
        }

        public static frmMain Instance=null;

        public static string FirstOutputDocument="";

        /// <summary>
        /// True only while ImportList runs; its finally block resets it even when the import fails.
        /// </summary>
        public bool SilentAdd=false;
        /// <summary>
        /// Collects error text from add and import operations; every add handler here empties it
        /// first and shows a dialog when it is non-empty afterwards.
        /// </summary>
        public string SilentAddErr="";

        public bool OperationStopped = false;
        public bool OperationPaused = false;

        public string Err = "";
        string outputDirText = "";
        bool backupEnabled = false;
        public List<ImageReplace> ImageReplaces = new List<ImageReplace>();
        public List<ImageReplaceFromTo> ImageReplacesFromTo = new List<ImageReplaceFromTo>();

        /// <summary>
        /// Backing table for the file list; the remove and clear handlers delete rows from it
        /// directly.
        /// </summary>
        public  DataTable dt = new DataTable(StringTable.GetString(20968));
        bool isProcessing = false;
        bool isCancelling = false;
        bool isPaused = false;

        /// <summary>
        /// Any assignment, true or false, also rewrites statusLabel with dt.Rows.Count, so it is
        /// set after each change to the table to keep the shown count current.
        /// </summary>
        private bool ListChanged { get { return listChanged;}set { listChanged=value;
            statusLabel.Text=ErrorFormatter.Format(StringTable.GetString(13783))+StringTable.GetString(13794)+dt.Rows.Count+StringTable.GetString(13801)+ErrorFormatter.Format(StringTable.GetString(13804));}}
        bool listChanged = false;
        IContainer components = null;
        void OnAddFileClicked(object sender, EventArgs e)
        {
            openFileDialog.Filter = DialogHelper.DocumentFileFilter;
            openFileDialog.Multiselect = true;
            openFileDialog.FileName = "";
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                SilentAddErr = "";
                // The finally block restores the cursor and reports collected errors even if
                // AddFile throws partway through a multi-file selection; files added before the
                // throw stay in the list.
                try
                {
                    this.Cursor = Cursors.WaitCursor;
                    for (int i = 0; i < openFileDialog.FileNames.Length; i++)
                    {
                        AddFile(openFileDialog.FileNames[i]);


                        // A file is recorded as recent once AddFile returns, even if that call
                        // appended an error to SilentAddErr.
                        ImageLoader.AddRecentFile(openFileDialog.FileNames[i]);
                    }
                }
                finally
                {
                    this.Cursor = null;
                    if (SilentAddErr != string.Empty)
                    {
                        frmError f = new frmError(ErrorFormatter.Format(StringTable.GetString(13823)), SilentAddErr);
                        DialogResult dlgr = f.ShowDialog(this);
                        f.Dispose();
                    }
                }
            }
        }

        void OnAddFileDropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            
            try
            {
                this.Cursor = Cursors.WaitCursor;
                SilentAddErr = "";
                // The clicked drop-down item's text is used directly as the file path.
                AddFile(e.ClickedItem.Text);
                ImageLoader.AddRecentFile(e.ClickedItem.Text);
            }
            finally
            {
                this.Cursor = null;
                if (SilentAddErr != string.Empty)
                {
                    frmError f = new frmError(ErrorFormatter.Format(StringTable.GetString(13823)), SilentAddErr);
                    DialogResult dlgr = f.ShowDialog(this);
                    f.Dispose();
                }
            }
            
        }

        void OnRemoveSelectedClicked(object sender, EventArgs e)
        {
            DataGridViewSelectedCellCollection v = filesGrid.SelectedCells;
            List<DataGridViewRow> grc = new List<DataGridViewRow>();
            for (int i = 0; i < v.Count; i++)
            {
                // Several selected cells can share a row, so each grid row is kept once; three
                // selected cells spread over two rows give two entries.
                if (grc.IndexOf(filesGrid.Rows[v[i].RowIndex]) < 0) grc.Add(filesGrid.Rows[v[i].RowIndex]);
            }
            // ConvertAll builds the whole list of DataRows before the first removal, so removing
            // rows from dt cannot disturb the grid rows still being mapped.
            foreach (DataRow row in grc.ConvertAll(r => ((DataRowView)r.DataBoundItem).Row))
            {
                dt.Rows.Remove(row);
            }
            ListChanged = true;
        }


        void OnClearListClicked(object sender, EventArgs e)
        {
            DialogResult dlgr = DialogHelper.AskYesNo(ErrorFormatter.Format(StringTable.GetString(13834)), ErrorFormatter.Format(StringTable.GetString(13935)));
            if (dlgr == DialogResult.Yes)
            {
                dt.Rows.Clear();
            }
            // Runs whether the answer was Yes or No, so the status text is refreshed either way.
            ListChanged = true;
        }

        private void OnAddFolderClicked(object sender, EventArgs e)
        {
            folderBrowserDialog.SelectedPath = "";
            if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                SilentAddErr = "";
                // There is no try/finally here, so an exception from AddFolder skips both the
                // recent-folder entry and the error dialog.
                AddFolder(folderBrowserDialog.SelectedPath);

                ImageLoader.AddRecentFolder(folderBrowserDialog.SelectedPath);

                if (SilentAddErr != string.Empty)
                {
                    frmError f = new frmError(ErrorFormatter.Format(StringTable.GetString(13823)), SilentAddErr);
                    DialogResult dlgr = f.ShowDialog(this);
                    f.Dispose();
                }
            }
        }
        
        void OnAddFolderDropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            SilentAddErr = "";
            // Calls the two-argument overload with an empty second argument, the same value
            // ImportList passes as map when a line has no mapping.
            AddFolder(e.ClickedItem.Text,"");

            ImageLoader.AddRecentFolder(e.ClickedItem.Text);

            if (SilentAddErr != string.Empty)
            {
                frmError f = new frmError(ErrorFormatter.Format(StringTable.GetString(13823)), SilentAddErr);
                DialogResult dlgr = f.ShowDialog(this);
                f.Dispose();
            }
        }

        public void ImportList(string listfilepath)
        {
            // Saved because each list line below changes the process-wide current directory; the
            // finally block restores it.
            string olddir=Environment.CurrentDirectory;
            try{
                SilentAdd=true;
            // With byte order mark detection on, a BOM in the list file overrides
            // Encoding.Default.
            using(StreamReader sr=new StreamReader(listfilepath,Encoding.Default,true))
            {
            string s=null;
            while((s=sr.ReadLine())!=null)
            {
                // Blank lines and lines starting with string-table entry 13974 are skipped.
                if(string.IsNullOrWhiteSpace(s)) continue;
                if(s.StartsWith(StringTable.GetString(13974))) continue;
                string filename=s;
                string map="";
                int nx;
                try
                {
                // A line opening with either wrapping marker (entries 12053 or 13977) takes as
                // filename the text from index 1 up to the next occurrence of that same marker; if
                // the marker does not recur, filename stays the whole line.
                if(s.StartsWith(StringTable.GetString(12053)))
                {
                    int cc=s.IndexOf(StringTable.GetString(12053),1);
                    if(cc>0)
                        filename=s.Substring(1,cc-1);
                }
                else if(s.StartsWith(StringTable.GetString(13977)))
                {
                    int cc=s.IndexOf(StringTable.GetString(13977),1);
                    if(cc>0)
                        filename=s.Substring(1,cc-1);
                }
                // The first occurrence of the separator (entry 13980) splits off the mapping; nx
                // must be above 0, so a separator at index 0 leaves the line without a map.
                nx=s.IndexOf(StringTable.GetString(13980));
                
                if(nx>0)
                {
                    // map is the text from one character past the separator's start to the end of
                    // the line.
                    map=s.Substring(nx+1);
                        // For an unwrapped line the filename is the text before the separator;
                        // with separator S, the line a.docx S logo gives filename a.docx and map
                        // logo.
                        if(!s.StartsWith(StringTable.GetString(12053)) && !s.StartsWith(StringTable.GetString(13977)))
                        filename=s.Substring(0,nx);
                        // A map enclosed in a matching pair of wrapping markers is unwrapped; a
                        // map made of only the two markers becomes empty.
                        if((map.StartsWith(StringTable.GetString(12053)) && map.EndsWith(StringTable.GetString(12053))) || (map.StartsWith(StringTable.GetString(13977)) && map.EndsWith(StringTable.GetString(13977))))
                        {
                            if(map.Length==2)map="";
                            else
                            map=map.Substring(1,map.Length-2);
                        }
                    
                }
                }
                catch(Exception ex)
                {
                    // A parsing exception is recorded with the offending line, and the line is
                    // still processed with whatever filename and map were set before the throw.
                    SilentAddErr+=ErrorFormatter.Format(StringTable.GetString(13983))+StringTable.GetString(13801)+s+StringTable.GetString(13801)+ex.Message+StringTable.GetString(14042);
                }
                s=filename;
                
                // Relative entries resolve against the list file's folder: a list in C:\lists with
                // the entry docs\a.docx yields C:\lists\docs\a.docx.
                Environment.CurrentDirectory=Path.GetDirectoryName(listfilepath);
                // GetFullPath is outside the inner try, so an exception here reaches the outer
                // catch and stops the remaining lines from being read.
                s=Path.GetFullPath(s);
                // Existing files go to AddFile and existing directories to AddFolder, both with
                // the parsed map; a path that is neither is reported and skipped.
                if(File.Exists(s))
                {
                    AddFile(s,map);
                }
                else if (Directory.Exists(s))
                {
                    AddFolder(s, map);
                }
                else SilentAddErr+=ErrorFormatter.Format(StringTable.GetString(14047))+StringTable.GetString(13801)+s+StringTable.GetString(14042);
            }
            }
            }catch(Exception e){ SilentAddErr+=ErrorFormatter.Format(StringTable.GetString(14120))+StringTable.GetString(13801)+e.Message+StringTable.GetString(14042);}
            finally
            {
                // Restored on success and on failure, together with clearing SilentAdd.
                Environment.CurrentDirectory=olddir;
                SilentAdd=false;
            }
        }

        private void OnImportListClicked(object sender, EventArgs e)
        {
            SilentAddErr ="";
            // The dialog is shared, so this replaces its filter with the list-file filter;
            // OnAddFileClicked sets the document filter back before each use.
            openFileDialog.Filter = StringTable.GetString(14175);
            openFileDialog.FilterIndex = 0;
            openFileDialog.FileName = "";
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                ImportList(openFileDialog.FileName);

                ImageLoader.AddRecentImportList(openFileDialog.FileName);

                if (SilentAddErr != string.Empty)
                {
                    // Import errors are shown in frmMessage's text box, while the file and folder
                    // handlers use frmError.
                    frmMessage frmm=new frmMessage();
                    frmm.txtMsg.Text=SilentAddErr;
                    frmm.ShowDialog();
                    frmm.Dispose();
                }

            }
        }

        private void OnImportListDropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            SilentAddErr ="";
            // The clicked item's text is taken as the list file path.
            ImportList(e.ClickedItem.Text);
            ImageLoader.AddRecentImportList(e.ClickedItem.Text);

            if (SilentAddErr != string.Empty)
            {
                frmMessage frmm=new frmMessage();
                frmm.txtMsg.Text=SilentAddErr;
                DialogResult Ret=frmm.ShowDialog();
                frmm.Dispose();
            }
        }

        /// <summary>
        /// Each share handler only forwards to the matching HelpLinks method.
        /// </summary>
        private void OnShareFacebookClicked(object sender, EventArgs e)
        {
            HelpLinks.ShareOnFacebook();
        }

        private void OnShareTwitterClicked(object sender, EventArgs e)
        {
            HelpLinks.ShareOnTwitter();
        }

        private void OnShareGooglePlusClicked(object sender, EventArgs e)
        {
            HelpLinks.ShareOnGooglePlus();
        }

        private void OnShareLinkedInClicked(object sender, EventArgs e)
        {
            HelpLinks.ShareOnLinkedIn();
        }

        /// <summary>
        /// Controls and menu items the form is built from; the public ones, such as the add and
        /// import split buttons, cmbOutputDir, the image combo boxes and the timers, can be reached
        /// from other classes, for example through Instance.
        /// </summary>
        MenuStrip mainMenuStrip;
        ToolStripMenuItem fileMenuItem;
        ToolStripMenuItem exitMenuItem;
        ToolStripMenuItem optionsMenuItem;
        ToolStripMenuItem menuKeepFolderStructure;
        ToolStripMenuItem otherProgramsMenuItem;
        ToolStripMenuItem languageMenuItem;
        ToolStripMenuItem helpMenuItem;
        ToolStripMenuItem helpContentsMenuItem;
        ToolStripMenuItem aboutMenuItem;
        ToolStripMenuItem checkUpdatesMenuItem;
        ToolStripSeparator helpMenuSeparator;
        ToolStripMenuItem followUsMenuItem;
        ToolStripMenuItem websiteMenuItem;
        ToolStrip mainToolStrip;
        public ToolStripSplitButton tsdbAddFile;
        ToolStripButton removeSelectedButton;
        ToolStripButton clearListButton;
        ToolStripSeparator toolbarSeparator1;
        public ToolStripSplitButton tsdbAddFolder;
        public ToolStripSplitButton tsdbImportList;
        ToolStripDropDownButton shareDropDownButton;
        ToolStripMenuItem shareFacebookMenuItem;
        ToolStripMenuItem shareTwitterMenuItem;
        ToolStripMenuItem shareGooglePlusMenuItem;
        ToolStripMenuItem shareLinkedInMenuItem;
        ToolStripMenuItem shareEmailMenuItem;
        ToolStripSeparator toolbarSeparator2;
        ToolStripButton replaceImagesButton;
        TabControl mainTabControl;
        TabPage filesTabPage;
        GroupBox outputGroupBox;
        public ComboBox cmbOutputDir;
        Button browseOutputButton;
        Button openOutputButton;
        DataGridView filesGrid;
        TabPage settingsTabPage;
        DataGridViewTextBoxColumn fileNameColumn;
        DataGridViewTextBoxColumn sizeColumn;
        DataGridViewTextBoxColumn dateColumn;
        DataGridViewTextBoxColumn filePathColumn;
        FolderBrowserDialog folderBrowserDialog;
        OpenFileDialog openFileDialog;
        public System.Windows.Forms.Timer timer1;
        public System.Windows.Forms.Timer timer2;
        public System.Windows.Forms.Timer timer3;
        ToolStripMenuItem languagesMenuItem;
        ToolStripMenuItem moreLanguagesMenuItem;
        ToolStripMenuItem buyMenuItem;
        ToolStripMenuItem buyNowMenuItem;
        ToolStripMenuItem enterKeyMenuItem;
        ToolStripMenuItem helpBuyMenuItem;
        ToolStripMenuItem helpEnterKeyMenuItem;
        ToolStripMenuItem feedbackMenuItem;
        NiceLine topLine;
        Button browseToImage2Button;
        PictureBox pictureBoxToImage2;
        Label footerToImageLabel;
        ComboBox comboStartEnd2;
        NumericUpDown numericOrder2;
        Label footerOrderLabel;
        NiceLine middleLine;
        Button browseToImageButton;
        PictureBox pictureBoxToImage;
        Label headerToImageLabel;
        ComboBox comboStartEnd;
        NumericUpDown numericOrder1;
        Label headerOrderLabel;
        Label toLabel;
        PictureBox pictureBoxToImage4;
        Button browseFromImageButton;
        Label fromLabel;
        Button browseToImage4Button;
        CheckBox checkFromTo;
        NiceLine bottomLine;
        Label bodyToImageLabel;
        Button browseToImage3Button;
        PictureBox pictureBoxToImage3;
        ComboBox comboStartEnd3;
        NumericUpDown numericOrder3;
        Label bodyOrderLabel;
        CheckBox checkBody;
        CheckBox checkFooter;
        CheckBox checkHeader;
        public ComboBox cmbToImage4;
        public ComboBox cmbToImage;
        public ComboBox cmbToImage2;
        public ComboBox cmbFromImage;
        public ComboBox cmbToImage3;
        PictureBox pictureBoxFromImage;
        BackgroundWorker mainWorker;
        ComboBox comboImageType;
        Label headerImageTypeLabel;
        ComboBox comboImageType2;
        Label footerImageTypeLabel;
        ComboBox comboImageType3;
        Label bodyImageTypeLabel;
        ToolStripMenuItem menuKeepBackup;
        TabPage logosTabPage;
        FlowLayoutPanel logosFlowPanel;
        BackgroundWorker logosWorker;
        Button replaceLogosButton;
        ToolStripMenuItem menuExploreDocumentOnFinish;
        Label statusLabel;
        ContextMenuStrip listContextMenu;
        ToolStripMenuItem contextOpenMenuItem;
        ToolStripMenuItem contextExploreMenuItem;
        ToolStripMenuItem contextCopyMenuItem;
        ToolStripMenuItem addFilesMenuItem;
        ToolStripMenuItem addFolderMenuItem;
        ToolStripMenuItem importListMenuItem;
        ToolStripSeparator fileMenuSeparator;
        ToolStripMenuItem editMenuItem;
        ToolStripMenuItem removeSelectedMenuItem;
        ToolStripMenuItem clearListMenuItem;
        ToolStripMenuItem selectAllMenuItem;
        ToolStripMenuItem selectNoneMenuItem;
        ToolStripMenuItem invertSelectionMenuItem;
        ToolStripMenuItem actionMenuItem;
        ToolStripMenuItem replaceImagesMenuItem;
        Button resetButton;
        Button clearLogosButton;
        ToolStripMenuItem menuCheckWeek;
        ToolStripMenuItem menuKeepCreationDate;
        ToolStripMenuItem menuKeepLastModificationDate;
        ToolStripMenuItem menuShowMessageOnSuccess;
        com._4dots_software.download_software.DownloadSoftwareToolStripMenuItem downloadSoftwareMenuItem;

    }



}
