/*
 * Tests three things about saved settings. Options, rules and window bounds must survive a
 * restart. The reset button must restore the rules' first state. A rule's new image must be
 * previewed only while its file exists. For the restart, the first window is closed and a second
 * one is opened with fresh: false, so Settings are not reset in between and the second window must
 * show what the first left.
 */
using System.Windows.Forms;
using DocumentLogoReplacer.Properties;
using Xunit;

namespace DocumentLogoReplacer.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void TickedOptionsRulesAndWindowBoundsAreThereAfterARestart()
        {
            frmMain main = Ui.OpenMain();
            string[] options = { "menuKeepFolderStructure", "menuKeepBackup", "menuExploreDocumentOnFinish", "menuKeepCreationDate", "menuKeepLastModificationDate", "menuShowMessageOnSuccess", "menuCheckWeek" };
            bool[] before = new bool[options.Length];
            for (int i = 0; i < options.Length; i++)
            {
                ToolStripMenuItem item = Ui.Field<ToolStripMenuItem>(main, options[i]);
                before[i] = item.Checked;
                // Each option is clicked once, so after the restart every option must be the
                // opposite of its recorded state, whatever the defaults are.
                item.PerformClick();
            }
            Ui.Field<CheckBox>(main, "checkBody").Checked = true;
            Ui.Field<NumericUpDown>(main, "numericOrder3").Value = 3;
            // Width and Left are set just before Close, so their values must come back as they
            // were at closing.
            main.Width = 700;
            main.Left = 20;
            main.Close();

            main = Ui.OpenMain(fresh: false);
            for (int i = 0; i < options.Length; i++)
            {
                Assert.NotEqual(before[i], Ui.Field<ToolStripMenuItem>(main, options[i]).Checked);
            }
            Assert.True(Ui.Field<CheckBox>(main, "checkBody").Checked);
            Assert.Equal(3, Ui.Field<NumericUpDown>(main, "numericOrder3").Value);
            Assert.Equal(700, main.Width);
            Assert.Equal(20, main.Left);
            main.Close();
        }

        [Fact]
        public void ResetReturnsTheRulesToTheirFirstState()
        {
            frmMain main = Ui.OpenMain();
            // Tab index 1 is selected before its controls are changed and then reset.
            Ui.Field<TabControl>(main, "mainTabControl").SelectedIndex = 1;
            Ui.Field<CheckBox>(main, "checkHeader").Checked = true;
            Ui.Field<NumericUpDown>(main, "numericOrder1").Value = 4;
            Ui.Field<ComboBox>(main, "comboStartEnd").SelectedIndex = 1;
            main.cmbToImage.Text = "logo.png";
            Ui.Field<Button>(main, "resetButton").PerformClick();
            // After reset, the rule is unticked, its order is 1, the first start/end entry is
            // selected, and its image text is empty.
            Assert.False(Ui.Field<CheckBox>(main, "checkHeader").Checked);
            Assert.Equal(1, Ui.Field<NumericUpDown>(main, "numericOrder1").Value);
            Assert.Equal(0, Ui.Field<ComboBox>(main, "comboStartEnd").SelectedIndex);
            Assert.Equal("", main.cmbToImage.Text);
            main.Close();
        }

        [Fact]
        public void TheNewImageOfARuleIsPreviewedWhileItsFileExists()
        {
            string folder = Ui.NewFolder();
            frmMain main = Ui.OpenMain();
            PictureBox preview = Ui.Field<PictureBox>(main, "pictureBoxToImage3");
            // The preview follows the text: an existing image file is loaded, and a path to no
            // file clears the preview.
            main.cmbToImage3.Text = Ui.NewImage(folder, "logo.png", System.Drawing.Color.Red);
            Assert.NotNull(preview.Image);
            main.cmbToImage3.Text = System.IO.Path.Combine(folder, "none.png");
            Assert.Null(preview.Image);
            main.Close();
        }
    }
}
