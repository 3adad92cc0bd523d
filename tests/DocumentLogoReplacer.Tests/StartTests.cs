/*
 * Tests the windows and helpers used at start-up. The trial screen closes itself with OK once its
 * countdown reaches zero. An error raised from the timer3 handler is shown by Program's
 * thread-exception handler, while the timer keeps running. The licence key dialog's activate
 * button fails with the expected message and registers the dialog with LicenseActivator.
 * Levenshtein.iLD returns edit distances.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Threading;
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
            // No answer is given here, so only the countdown can close the dialog with OK.
            Assert.Equal(DialogResult.OK, purchase.ShowDialog());
            Assert.Equal(0, purchase.TimerCount);
        }

        [Fact]
        public void TheLicenceCheckOnTimer3ShowsItsErrorAndTheCopyGoesOnAsATrial()
        {
            // Program's handler is private and static, so it is found by name and turned into a
            // ThreadExceptionEventHandler. It stays attached only for the one step.
            MethodInfo handler = typeof(frmMain).Assembly.GetType("DocumentLogoReplacer.Program").GetMethod("OnThreadException", BindingFlags.NonPublic | BindingFlags.Static);
            ThreadExceptionEventHandler onThreadException = (ThreadExceptionEventHandler)Delegate.CreateDelegate(typeof(ThreadExceptionEventHandler), handler);
            frmMain main = Ui.OpenMain();
            Application.ThreadException += onThreadException;
            try
            {
                // The tick handler is called with timer3 as its sender. DoEvents pumps the message
                // queue so that anything the tick posted is handled while Answer is still closing
                // dialogs.
                Assert.Contains(StringTable.Get(49), Ui.Answer(() => { Ui.Call(main, "OnTimer3Tick", main.timer3, EventArgs.Empty); Application.DoEvents(); }).Single());
            }
            finally
            {
                Application.ThreadException -= onThreadException;
            }
            Assert.True(main.timer3.Enabled);
            Assert.Equal("", frmAbout.LDT);
            main.Close();
        }

        [Fact]
        public void LicenceKeyDialogAsksTheLicenceServerThroughLicenseActivator()
        {
            frmAdeia adeia = new frmAdeia();
            adeia.txtEmail.Text = "buyer@example.com";
            adeia.Show();
            // The click throws a plain Exception whose message joins two string-table entries.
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
