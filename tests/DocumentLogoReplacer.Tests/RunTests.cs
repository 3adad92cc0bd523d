/*
 * Tests a replacement run started from the toolbar button. Input checks stop a run early, and each
 * listed document is tried once per ticked rule while its source file and timestamp stay the same.
 * Each output choice must send the result to the right place. A trial allowance cuts a run short
 * and asks the user to buy, and the progress dialog's Stop button ends a run. Run presses the
 * button inside Ui.Answer and returns the text of every modal dialog it opened, and Count counts
 * literal occurrences in that text. The documents are small text files, so the tests check the
 * run's messages and files rather than document content.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Launcher;
using Xunit;

namespace DocumentLogoReplacer.Tests
{
    public class RunTests
    {
        static List<string> Run(frmMain main)
        {
            return Ui.Answer(() => Ui.Field<ToolStripButton>(main, "replaceImagesButton").PerformClick());
        }

        static int Count(string text, string part)
        {
            // Regex.Escape makes paths, with their dots and backslashes, match literally. For
            // example, "a.docx" would otherwise also match "abdocx".
            return Regex.Matches(text, Regex.Escape(part)).Count;
        }

        [Fact]
        public void ARunChecksItsInputFirst()
        {
            string folder = Ui.NewFolder();
            frmMain main = Ui.OpenMain();
            // Each step removes one reason to stop, so a different message appears each time.
            // First the list is empty. Then a document is listed but no rule is ticked. Finally
            // the footer rule is ticked but its image file does not exist.
            Assert.Contains(StringTable.Get(15807), Run(main).Single());

            main.AddFile(Ui.NewFile(folder, "a.docx"));
            Assert.Contains(StringTable.Get(16151), Run(main).Single());

            Ui.Field<CheckBox>(main, "checkFooter").Checked = true;
            main.cmbToImage2.Text = Path.Combine(folder, "missing.png");
            Assert.Contains(StringTable.Get(15955), Run(main).Single());
            main.Close();
        }

        [Fact]
        public void ARunTriesEachDocumentAndRuleAndLeavesTheSourcesAsTheyWere()
        {
            string folder = Ui.NewFolder();
            string a = Ui.NewFile(folder, "a.docx"), b = Ui.NewFile(folder, "b.docx");
            // A fixed past write time on a lets the test detect any change that the run might make
            // to it.
            DateTime old = new DateTime(2020, 1, 2, 3, 4, 5);
            File.SetLastWriteTime(a, old);
            frmMain main = Ui.OpenMain();
            main.AddFile(a);
            main.AddFile(b);
            Ui.Field<CheckBox>(main, "checkHeader").Checked = true;
            main.cmbToImage.Text = Ui.NewImage(folder, "logo.png", System.Drawing.Color.Red);
            Ui.Field<CheckBox>(main, "checkBody").Checked = true;
            // The body rule uses the same image as the header rule.
            main.cmbToImage3.Text = main.cmbToImage.Text;
            List<string> shown = new List<string>();
            // On each progress report, this records the output-file label of the progress window.
            Ui.Field<BackgroundWorker>(main, "mainWorker").ProgressChanged += (s, e) => shown.Add(frmProgress.Instance.lblOutputFile.Text);

            string said = Run(main).Single();

            Assert.Contains(ErrorFormatter.Format(StringTable.Get(16283)), said);
            // Two documents times two ticked rules gives four tries. Each try's string appears
            // once, and each path appears twice.
            Assert.Equal(4, Count(said, StringTable.Get(26813)));
            Assert.Equal(2, Count(said, a));
            Assert.Equal(2, Count(said, b));
            // Distinct keeps the order of first appearance, so a is shown in progress before b.
            Assert.Equal(new[] { "a.docx", "b.docx" }, shown.Distinct());
            Assert.Equal("document", File.ReadAllText(a));
            Assert.Equal(old, File.GetLastWriteTime(a));
            // After the run, both the window and its tab control must be enabled again.
            Assert.True(main.Enabled && Ui.Field<TabControl>(main, "mainTabControl").Enabled);
            main.Close();
        }

        public static IEnumerable<object[]> OutputChoices()
        {
            // The output choice, whether the document keeps its folder below the root it was
            // added from, and where the result is then expected, relative to the test's folder.
            yield return new object[] { "0", false, "docs/deep/a" + StringTable.Get(15760) + ".docx" };
            yield return new object[] { "sub", false, "docs/deep" + StringTable.Get(11961) + "out/a.docx" };
            yield return new object[] { "folder", true, "chosen/deep/a.docx" };
            yield return new object[] { "folder", false, "chosen/a.docx" };
            // Only this row ticks menuKeepBackup, so a .BAK copy is expected beside the source
            // document.
            yield return new object[] { "1", false, "docs/deep/a.docx.BAK" };
        }

        [Theory]
        [MemberData(nameof(OutputChoices))]
        public void TheResultGoesWhereTheOutputChoiceSays(string choice, bool keepStructure, string expected)
        {
            string folder = Ui.NewFolder();
            Directory.CreateDirectory(Path.Combine(folder, "docs", "deep"));
            Directory.CreateDirectory(Path.Combine(folder, "chosen"));
            frmMain main = Ui.OpenMain();
            // The third argument is the root the document was added from. When it is empty, the
            // deep folder is dropped under the chosen output folder.
            main.AddFile(Ui.NewFile(Path.Combine(folder, "docs", "deep"), "a.docx"), "", keepStructure ? Path.Combine(folder, "docs") : "");
            if (choice == "folder") OutputLocations.SetOutputDir(Path.Combine(folder, "chosen"));
            else if (choice == "sub") OutputLocations.SetOutputDir(ErrorFormatter.Format(StringTable.Get(15779)) + StringTable.Get(13794) + "out");
            else main.cmbOutputDir.SelectedIndex = int.Parse(choice);
            Ui.Field<ToolStripMenuItem>(main, "menuKeepBackup").Checked = choice == "1";
            Ui.Field<CheckBox>(main, "checkBody").Checked = true;
            main.cmbToImage3.Text = Ui.NewImage(folder, "logo.png", System.Drawing.Color.Red);

            Run(main);

            // The expected path is passed as the message, so a failing case names the file it
            // looked for.
            Assert.True(File.Exists(Path.Combine(folder, expected)), expected);
            main.Close();
        }

        [Fact]
        public void ATrialStopsReplacingAtItsAllowanceAndAsksToBuy()
        {
            string folder = Ui.NewFolder();
            frmMain main = Ui.OpenMain();
            main.AddFile(Ui.NewFile(folder, "a.docx"));
            main.AddFile(Ui.NewFile(folder, "b.docx"));
            Ui.Field<CheckBox>(main, "checkHeader").Checked = true;
            Ui.Field<CheckBox>(main, "checkBody").Checked = true;
            main.cmbToImage.Text = main.cmbToImage3.Text = Ui.NewImage(folder, "logo.png", System.Drawing.Color.Red);

            // Each of the first two runs tries two documents with two rules and shows one dialog.
            Assert.Single(Run(main));
            Assert.Single(Run(main));
            List<string> said = Run(main);

            // The third run reports only one try, and then a second dialog asks the user to buy.
            Assert.Equal(1, Count(said[0], StringTable.Get(26813)));
            Assert.Contains("Please buy", said[1]);
            main.Close();
        }

        [Fact]
        public void StopOnTheProgressDialogEndsTheRun()
        {
            string folder = Ui.NewFolder();
            frmMain main = Ui.OpenMain();
            // 400 documents keep the run going long enough for Stop to act before it finishes.
            for (int i = 0; i < 400; i++) main.AddFile(Ui.NewFile(folder, i + ".docx"));
            Ui.Field<CheckBox>(main, "checkBody").Checked = true;
            main.cmbToImage3.Text = Ui.NewImage(folder, "logo.png", System.Drawing.Color.Red);
            // Stop is pressed at every progress report, starting with the first.
            Ui.Field<BackgroundWorker>(main, "mainWorker").ProgressChanged += (s, e) => Ui.Field<Button>(frmProgress.Instance, "btnStop").PerformClick();

            List<string> said = Run(main);

            Assert.Contains(StringTable.Get(16244), said.Single());
            // The list in frmAbout, which OpenMain cleared, must end with fewer than 400 entries.
            Assert.True(frmAbout.lstbufluf.Count < 400);
            main.Close();
        }
    }
}
