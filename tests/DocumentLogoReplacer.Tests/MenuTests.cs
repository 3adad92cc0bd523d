/*
 * Tests the main window's menus and the update check. The language menu must have its expected
 * size, and a chosen language must be saved to Settings and later applied by
 * frmLanguage.SetLanguage. About must show the trial note, and other products must be listed by
 * category with their targets. UpdateHelper must answer correctly both with nothing listening and
 * with a stub server on a free local port. The update test starts a Python script from the
 * repository's stubs folder with python3, so both must be present on the machine that runs the
 * tests.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using DocumentLogoReplacer.Properties;
using Launcher;
using Xunit;

namespace DocumentLogoReplacer.Tests
{
    public class MenuTests
    {
        [Fact]
        public void TheChosenLanguageIsKeptAndAppliedAfterTheRestart()
        {
            frmMain main = Ui.OpenMain();
            ToolStripMenuItem languages = Ui.Field<ToolStripMenuItem>(main, "languagesMenuItem");
            // The languages menu holds 25 entries, and its submenu holds 5 more.
            Assert.Equal(25, languages.DropDownItems.Count);
            Assert.Equal(5, Ui.Field<ToolStripMenuItem>(main, "moreLanguagesMenuItem").DropDownItems.Count);
            // The German entry is found by its Tag, which holds the culture name "de"; Single
            // fails if none or several match.
            ToolStripItem german = languages.DropDownItems.Cast<ToolStripItem>().Single(i => (string)i.Tag == "de");

            Assert.Contains(StringTable.Get(15274), Ui.Answer(() => german.PerformClick()).Single());
            // The program exits after the choice; the quit it posts is taken here, not by the next test.
            Application.DoEvents();

            Assert.Equal("de", Settings.Default.Language);
            // The thread's UI culture is saved here and restored at the end, so later tests on
            // this thread keep their culture.
            CultureInfo before = Thread.CurrentThread.CurrentUICulture;
            // SetLanguage applies the saved Language setting to the current thread's UI culture.
            frmLanguage.SetLanguage();
            Assert.Equal("de", Thread.CurrentThread.CurrentUICulture.Name);
            Thread.CurrentThread.CurrentUICulture = before;
        }

        [Fact]
        public void AboutShowsThatThisCopyIsATrial()
        {
            frmMain main = Ui.OpenMain();
            Assert.Contains("Unlicensed trial", Ui.Answer(() => Ui.Field<ToolStripMenuItem>(main, "aboutMenuItem").PerformClick()).Single());
            main.Close();
        }

        [Fact]
        public void OtherProductsAreListedByCategoryWithTheirOwnTargets()
        {
            frmMain main = Ui.OpenMain();
            ToolStripItemCollection categories = Ui.Field<ToolStripMenuItem>(main, "otherProgramsMenuItem").DropDownItems;
            // There are ten categories. For the second one, both the text and the Tag of its first
            // entry come from the string table, and the Tag holds the entry's target.
            Assert.Equal(10, categories.Count);
            ToolStripMenuItem second = (ToolStripMenuItem)categories[1];
            Assert.Equal(StringTable.Get(8763), second.DropDownItems[0].Text);
            Assert.Equal(StringTable.Get(3791), second.DropDownItems[0].Tag);
            main.Close();
        }

        /// <summary>
        /// Binding to port 0 lets the operating system choose an unused loopback port. The listener
        /// is then stopped, which frees the port for the stub server.
        /// </summary>
        static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// The path climbs five folders up from the test assembly's location to reach
        /// stubs/update_server.py.
        /// </summary>
        static readonly string StubServer = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(typeof(MenuTests).Assembly.Location), "../../../../../stubs/update_server.py");

        [Fact]
        public void TheUpdateCheckAsksTheUpdateServerAndTellsTheUser()
        {
            // Settings are reset first, so no update state left by an earlier test affects the
            // checks below.
            Settings.Default.Reset();
            int port = FreePort();
            // UpdateUrl points at the free port, where nothing is listening yet.
            Settings.Default["UpdateUrl"] = "http://127.0.0.1:" + port + "/version";
            // With false, the failed check is reported in one dialog; with true, no dialog is
            // shown.
            Assert.Contains("Could not check", Ui.Answer(() => UpdateHelper.CheckVersion(false)).Single());
            Assert.Empty(Ui.Answer(() => UpdateHelper.CheckVersion(true)));

            // The stub receives the version to announce (9.1) and the port as arguments.
            Process server = Process.Start(new ProcessStartInfo("python3", StubServer + " 9.1 " + port) { UseShellExecute = false });
            try
            {
                // The test waits 1.5 seconds so the stub is listening before the first request.
                Thread.Sleep(1500);
                Assert.Contains("Version 9.1 is available", Ui.Answer(() => UpdateHelper.InitializeCheckVersionWeek()).Single());
                // A second weekly check made straight after the first shows nothing.
                Assert.Empty(Ui.Answer(() => UpdateHelper.InitializeCheckVersionWeek()));
            }
            finally
            {
                // Killing the server in finally stops it from outliving a failed assertion.
                server.Kill();
            }
        }
    }
}
