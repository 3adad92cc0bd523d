/*
 * xUnit tests that open frmMain and check the file list and the output choices. They cover adding
 * files by drop, import list and recent drop-down, clearing and selection commands, and how a new
 * or refused output entry is handled. Column names and expected texts are looked up through
 * StringTable.Get rather than written out, and some settings are checked again after the main
 * window is reopened.
 */
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DocumentLogoReplacer.Properties;
using Launcher;
using Xunit;

namespace DocumentLogoReplacer.Tests
{
    public class FilesTests
    {
        static List<string> Paths(frmMain main)
        {
            // Reads the column named by 14336 from every row as text, in row order, to compare it
            // with full file paths.
            return main.dt.Rows.Cast<DataRow>().Select(r => r[StringTable.Get(14336)].ToString()).ToList();
        }

        [Fact]
        public void DroppedFilesAreListedWithTheirSizeAndCounted()
        {
            string folder = Ui.NewFolder();
            string doc = Ui.NewFile(folder, "a.docx", new string('x', 2047));
            frmMain main = Ui.OpenMain();
            // One dropped path exists and the other was never created, so exactly one row is
            // expected.
            DataObject drop = new DataObject(DataFormats.FileDrop, new string[] { doc, Path.Combine(folder, "gone.docx") });
            Ui.Call(main, "HandleDragDrop", null, new DragEventArgs(drop, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
            DataRow row = main.dt.Rows.Cast<DataRow>().Single();
            Assert.Equal("a.docx", row[StringTable.Get(14319)]);
            Assert.Equal(doc, row[StringTable.Get(14336)]);
            // The 2047-character file is expected to show a size of 1 followed by the unit text of
            // 14374.
            Assert.Equal("1" + StringTable.Get(14374), row[StringTable.Get(14361)]);
            Assert.Equal("", row[StringTable.Get(14396)]);
            Assert.Contains(StringTable.Get(13794) + "1" + StringTable.Get(13801), Ui.Field<Label>(main, "statusLabel").Text);
            main.Close();
        }

        [Fact]
        public void ImportedListResolvesPathsBesideItselfAndReportsMissingOnes()
        {
            string folder = Ui.NewFolder();
            string doc = Ui.NewFile(folder, "b.docx");
            // The list holds a comment line, a blank line, a bare name beside the list and a name
            // that does not exist.
            string list = Ui.NewFile(folder, "list.txt", StringTable.Get(13974) + " a comment\n\nb.docx\nmissing.docx\n");
            frmMain main = Ui.OpenMain();
            main.ImportList(list);
            Assert.Equal(new[] { doc }, Paths(main));
            // The missing entry is reported by its full path, not as it was written in the list.
            Assert.Contains(Path.Combine(folder, "missing.docx"), main.SilentAddErr);
            main.Close();
        }

        [Fact]
        public void ClearingTheListAsksFirst()
        {
            string folder = Ui.NewFolder();
            frmMain main = Ui.OpenMain();
            main.AddFile(Ui.NewFile(folder, "a.docx"));
            ToolStripButton clear = Ui.Field<ToolStripButton>(main, "clearListButton");
            // Answering No keeps the row; answering Yes empties the list, and the single text then
            // contains that of 13834.
            Ui.Answer(() => clear.PerformClick(), DialogResult.No);
            Assert.Equal(1, main.dt.Rows.Count);
            List<string> said = Ui.Answer(() => clear.PerformClick(), DialogResult.Yes);
            Assert.Contains(StringTable.Get(13834), said.Single());
            Assert.Equal(0, main.dt.Rows.Count);
            main.Close();
        }

        [Fact]
        public void SelectionCommandsAndRemoveSelectedActOnTheChosenRows()
        {
            string folder = Ui.NewFolder();
            frmMain main = Ui.OpenMain();
            string a = Ui.NewFile(folder, "a.docx"), b = Ui.NewFile(folder, "b.docx"), c = Ui.NewFile(folder, "c.docx");
            main.AddFile(a); main.AddFile(b); main.AddFile(c);
            DataGridView grid = Ui.Field<DataGridView>(main, "filesGrid");
            grid.ClearSelection();
            grid.Rows[1].Selected = true;
            // With only the middle row selected, removing leaves a and c in their order.
            Ui.Field<ToolStripButton>(main, "removeSelectedButton").PerformClick();
            Assert.Equal(new[] { a, c }, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[StringTable.Get(19946)].Value));
            Ui.Field<ToolStripMenuItem>(main, "selectAllMenuItem").PerformClick();
            Assert.Equal(2, grid.SelectedRows.Count);
            Ui.Field<ToolStripMenuItem>(main, "selectNoneMenuItem").PerformClick();
            Assert.Equal(0, grid.SelectedRows.Count);
            grid.Rows[1].Selected = true;
            // Inverting the selection while row 1 is selected leaves only row 0 selected.
            Ui.Field<ToolStripMenuItem>(main, "invertSelectionMenuItem").PerformClick();
            Assert.True(grid.Rows[0].Selected && !grid.Rows[1].Selected);
            main.Close();
        }

        [Fact]
        public void RecentFilesAreKeptNewestFirstAndReAddedFromTheDropDown()
        {
            string folder = Ui.NewFolder();
            string a = Ui.NewFile(folder, "a.docx"), b = Ui.NewFile(folder, "b.docx");
            frmMain main = Ui.OpenMain();
            ImageLoader.AddRecentFile(a);
            ImageLoader.AddRecentFile(b);
            // Adding a again moves it to the front instead of listing it twice, so the drop-down
            // reads a, b.
            ImageLoader.AddRecentFile(a);
            main.Close();
            main = Ui.OpenMain(fresh: false);
            Assert.Equal(new[] { a, b }, main.tsdbAddFile.DropDownItems.Cast<ToolStripItem>().Select(i => i.Text));
            // The second drop-down item is b, and clicking it adds b as the list's only row.
            main.tsdbAddFile.DropDownItems[1].PerformClick();
            Assert.Equal(new[] { b }, Paths(main));
            main.Close();
        }

        [Fact]
        public void ANewSubfolderBecomesTheOutputAndIsRememberedAfterARestart()
        {
            frmMain main = Ui.OpenMain();
            // Choosing entry 2 opens the subfolder form, which is answered OK with done as the
            // name.
            List<string> said = Ui.Answer(() => main.cmbOutputDir.SelectedIndex = 2, DialogResult.OK,
                form => ((frmOutputSubFolder)form).txtSubfolder.Text = "done");
            Assert.Single(said);
            string choice = ErrorFormatter.Format(StringTable.Get(15779)) + StringTable.Get(13794) + "done";
            Assert.Equal(choice, main.cmbOutputDir.Text);
            main.Close();
            main = Ui.OpenMain(fresh: false);
            Assert.Equal(choice, main.cmbOutputDir.Text);
            // A new entry goes in first among the recent folders, so it is stored as
            // OutputFolder1.
            Assert.Equal(choice, Settings.Default.OutputFolder1);
            main.Close();
        }

        [Fact]
        public void TheRefusedOutputEntryGoesBackToTheSavedChoice()
        {
            frmMain main = Ui.OpenMain();
            // Entry 4 is refused with a text containing that of 16473, and the selection returns
            // to the saved OutputFolderIndex.
            List<string> said = Ui.Answer(() => main.cmbOutputDir.SelectedIndex = 4);
            Assert.Contains(StringTable.Get(16473), said.Single());
            Assert.Equal(Settings.Default.OutputFolderIndex, main.cmbOutputDir.SelectedIndex);
            main.Close();
        }
    }
}
