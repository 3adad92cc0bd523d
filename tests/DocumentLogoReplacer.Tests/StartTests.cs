using System;
using System.Windows.Forms;
using Launcher;
using Xunit;

namespace DocumentLogoReplacer.Tests
{
    public class StartTests
    {
        [Fact]
        public void TrialScreenLeadsOnWhenItsCountdownEnds()
        {
            frmPurchase purchase = new frmPurchase();
            Assert.Equal(DialogResult.OK, purchase.ShowDialog());
            Assert.Equal(0, purchase.TimerCount);
        }

        [Fact]
        public void WithoutALicenceFileTheCopyStaysATrial()
        {
            Exception error = Assert.Throws<Exception>(() => LicenseValidator.ValidateLicense());
            Assert.StartsWith(StringTable.Get(49), error.Message);
            Assert.Equal("", frmAbout.LDT);
        }

        [Fact]
        public void LicenceKeyDialogAsksTheLicenceServerThroughLicenseActivator()
        {
            frmAdeia adeia = new frmAdeia();
            adeia.txtEmail.Text = "buyer@example.com";
            adeia.Show();
            Exception error = Assert.Throws<Exception>(() => Ui.Field<Button>(adeia, "btnActivate").PerformClick());
            Assert.Equal(StringTable.Get(26947) + StringTable.Get(27436), error.Message);
            Assert.Same(adeia, LicenseActivator.MainForm);
            adeia.Close();
        }

        [Theory]
        [InlineData("kitten", "sitting", 3)]
        [InlineData("", "abc", 3)]
        public void LevenshteinCountsTheEditsBetweenTwoCodes(string s, string t, int distance)
        {
            Assert.Equal(distance, new Levenshtein().iLD(s, t));
        }
    }
}
