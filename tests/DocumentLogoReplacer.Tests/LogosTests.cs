/*
 * Tests the logos tab of the main window. Selecting the tab extracts the images of every listed
 * document and reports them in one dialog. Extracted images with identical content become one
 * replacement choice, and that choice's replacement is applied to each document the images came
 * from. Both tests build a fresh main window with Ui.OpenMain, reach private fields and methods by
 * reflection, and read dialog text through Ui.Answer. The second test skips a real extraction: it
 * opens a progress window, passes hand-made results straight to HandleExtractionProgress, and then
 * closes frmProgress.Instance.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Launcher;
using Xunit;

namespace DocumentLogoReplacer.Tests
{
    public class LogosTests
    {
        [Fact]
        public void OpeningTheLogosTabExtractsTheImagesOfEachListedDocument()
        {
            string folder = Ui.NewFolder();
            frmMain main = Ui.OpenMain();
            // Two documents are listed, so the single dialog must name both paths.
            string a = Ui.NewFile(folder, "a.docx"), b = Ui.NewFile(folder, "b.docx");
            main.AddFile(a);
            main.AddFile(b);
            TabControl tabs = Ui.Field<TabControl>(main, "mainTabControl");

            // Switching to tab index 2 starts the extraction. Single fails unless exactly one
            // modal dialog appeared.
            string said = Ui.Answer(() => tabs.SelectedIndex = 2).Single();

            Assert.Contains(ErrorFormatter.Format(StringTable.Get(16668)), said);
            Assert.Contains(a, said);
            Assert.Contains(b, said);
            // xUnit's StartsWith takes the expected start first, so this checks that TempFolder
            // begins with ExtractedImagesDir.
            Assert.StartsWith(DialogHelper.ExtractedImagesDir, DialogHelper.TempFolder);
            // Leaving the tab and returning with the same document list must open no dialog at
            // all.
            Assert.Empty(Ui.Answer(() => { tabs.SelectedIndex = 0; tabs.SelectedIndex = 2; }));
            main.Close();
        }

        [Fact]
        public void IdenticalImagesShareOneChoiceWhoseReplacementRunsForEachPlace()
        {
            string folder = Ui.NewFolder();
            frmMain main = Ui.OpenMain();
            // The program's temporary folder is pointed at the test folder, where the three images
            // are written.
            DialogHelper.TempFolder = folder;
            // 1.png and 2.png are drawn the same way with the same colour, so their content is
            // identical; 3.png differs only in colour.
            string red = Ui.NewImage(folder, "1.png", System.Drawing.Color.Red);
            string sameRed = Ui.NewImage(folder, "2.png", System.Drawing.Color.Red);
            string blue = Ui.NewImage(folder, "3.png", System.Drawing.Color.Blue);
            // Each image becomes a header shape found in its own document, named by position:
            // doc0, doc1 and doc2.
            List<FromToWordImage> found = new[] { red, sameRed, blue }.Select((path, i) => new FromToWordImage
            {
                ImageFilepath = path, WordFilepath = "doc" + i + ".docx", ShapeNr = 1,
                FromToWordImageType = FromToWordImage.FromToWordImageTypeEnum.HeaderShape
            }).ToList();
            Ui.Field<TabControl>(main, "mainTabControl").SelectedIndex = 2;
            new frmProgress().Show();

            // The three results arrive as the UserState of a progress event with percentage 0.
            Ui.Call(main, "HandleExtractionProgress", null, new ProgressChangedEventArgs(0, found));
            frmProgress.Instance.Close();

            FlowLayoutPanel panel = Ui.Field<FlowLayoutPanel>(main, "logosFlowPanel");
            ucFromImageToImage[] choices = panel.Controls.Cast<ucFromImageToImage>().ToArray();
            // The two red images merge into one choice and blue keeps its own, which gives two
            // controls.
            Assert.Equal(2, choices.Length);
            // Exactly one of the two identical red files is left on disk.
            Assert.Equal(1, new[] { red, sameRed }.Count(File.Exists));
            // The first choice holds both red places and the second holds the one blue place.
            Assert.Equal(new[] { 2, 1 }, choices.Select(c => c.FromToWordImages.Count));

            main.AddFile(Ui.NewFile(folder, "a.docx"));
            // Only the red choice gets a new image. The dialog must therefore name doc0 and doc1
            // but not doc2, whose choice has no replacement.
            choices[0].ToImageFilepath = blue;
            string said = Ui.Answer(() => Ui.Field<Button>(main, "replaceLogosButton").PerformClick()).Single();
            Assert.Contains("doc0.docx", said);
            Assert.Contains("doc1.docx", said);
            Assert.DoesNotContain("doc2.docx", said);

            // Called like an event handler with a null sender and null arguments. Afterwards the
            // choice's new image path is an empty string.
            Ui.Call(main, "ClearImagePanel", null, null);
            Assert.Equal("", choices[0].ToImageFilepath);
            main.Close();
        }
    }
}
