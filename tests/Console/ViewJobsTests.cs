using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using VelbeRio;
using Xunit;

namespace FrontEnd.Tests.Console
{
    /// <summary>
    /// Console's view and tool jobs, run as a user runs them: Console.exe logged in against the
    /// docsportal stand-in on an X display of its own (1280x1024, the window's designed size), with
    /// its own HOME pointed at the stand-in; buttons are found by their X window names and clicked
    /// (xdotool); the stand-in's log and the windows are read back.
    /// </summary>
    public class ViewJobsTests : IClassFixture<DocsPortalFixture>, IDisposable
    {
        private readonly DocsPortalFixture _portal;
        private readonly string _home = Path.Combine(Path.GetTempPath(), "console-view-" + Guid.NewGuid().ToString("N"));
        private readonly string _display;
        private readonly Process _xvfb;
        private Process _console;
        private int _mark;

        public ViewJobsTests(DocsPortalFixture portal)
        {
            _portal = portal;
            _mark = portal.Log.Length;
            Directory.CreateDirectory(_home);
            int n = Enumerable.Range(70, 30).First(i => !File.Exists("/tmp/.X" + i + "-lock"));
            _display = ":" + n;
            _xvfb = Process.Start(new ProcessStartInfo("Xvfb", _display + " -screen 0 1280x1024x24") { UseShellExecute = false, RedirectStandardError = true });
            for (int i = 0; i < 50 && !File.Exists("/tmp/.X11-unix/X" + n); i++)
                Thread.Sleep(100);
            Run("bash", $"{Root}/stubs/docsportal/point-console.sh {_portal.Port}");
        }

        public void Dispose()
        {
            if (_console != null && !_console.HasExited)
                _console.Kill();
            Run("kill", _xvfb.Id.ToString());
            Directory.Delete(_home, true);
        }

        private static string Root => Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../.."));

        private string Run(string file, string arguments, bool wait = true)
        {
            var info = new ProcessStartInfo(file, arguments) { UseShellExecute = false, RedirectStandardOutput = wait, WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory };
            info.EnvironmentVariables["HOME"] = _home;
            info.EnvironmentVariables["DISPLAY"] = _display;
            info.EnvironmentVariables["http_proxy"] = _portal.ProxyUrl;
            info.EnvironmentVariables["no_proxy"] = "localhost";
            info.EnvironmentVariables["PATH"] = Root + "/stubs/bin:" + Environment.GetEnvironmentVariable("PATH");
            info.EnvironmentVariables["MONO_IOMAP"] = "all";
            info.EnvironmentVariables["STUBS_LOG"] = Path.Combine(_home, "stubs.log");
            var p = Process.Start(info);
            if (!wait)
            {
                _console = p;
                return "";
            }
            string output = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            return output;
        }

        /// <summary>Starts Console.exe with the arguments and waits for the stand-in's log to show the text.</summary>
        private void Start(string arguments, string until)
        {
            Run("mono", "Console.exe " + arguments, false);
            Assert.True(Logged(until, 60), "not logged: " + until);
        }

        /// <summary>Waits until the stand-in's log, after the last mark, holds the text; then marks its end.</summary>
        private bool Logged(string text, int seconds = 15)
        {
            for (int i = 0; i < seconds * 10; i++)
            {
                string log = _portal.Log;
                int at = log.IndexOf(text, _mark, StringComparison.Ordinal);
                if (at >= 0)
                {
                    _mark = at + text.Length;
                    return true;
                }
                Thread.Sleep(100);
            }
            return false;
        }

        private string Windows() => Run("xwininfo", "-root -tree");

        /// <summary>Clicks the X window of that name (a button's text), at an offset from its top left or at its centre.</summary>
        private void Click(string name, int? dx = null, int? dy = null)
        {
            for (int i = 0; i < 50; i++)
            {
                var m = Regex.Match(Windows(), "\"[^\"]*" + Regex.Escape(name) + "\": \\([^)]*\\)\\s+(\\d+)x(\\d+)\\S*\\s+\\+(-?\\d+)\\+(-?\\d+)");
                if (m.Success)
                {
                    // Lets a wait dialog of the previous step close first.
                    Thread.Sleep(1000);
                    int[] v = Enumerable.Range(1, 4).Select(g => int.Parse(m.Groups[g].Value)).ToArray();
                    Run("xdotool", $"mousemove {v[2] + (dx ?? v[0] / 2)} {v[3] + (dy ?? v[1] / 2)} click 1");
                    return;
                }
                Thread.Sleep(100);
            }
            throw new InvalidOperationException("no window " + name);
        }

        private void Login()
        {
            Start("-user ACMEFLEET -password fleet-pass", "/Dashboard/index.aspx?u=ACMEFLEET");
            for (int i = 0; i < 50 && !Windows().Contains("\"Logout\""); i++)
                Thread.Sleep(100);
            Thread.Sleep(500);
        }

        private string Port => "localhost:" + _portal.Port;

        [Fact]
        public void ModesAndRefresh_ReopenTheViewForFleetAircraftTypeAndFlight()
        {
            Login();
            Click("Manage Docs");
            Assert.True(Logged("OpenVD.aspx?kuserdir=ACMEFLEET&Library=fleet&"));
            Assert.True(Logged("WebDAV list ACMEFLEET_groundconsole_"));
            Click("Aircraft");
            Assert.True(Logged("OpenVD.aspx?kuserdir=ACME001&Library=aircraft&"));
            Assert.True(Logged("WebDAV list ACME001_groundconsole_"));
            Click("Aircraft", 270, -37);
            Assert.True(Logged("tail list ACMEFLEET: 3 (json)"));
            Click("Type");
            Assert.True(Logged("WebDAV list ACMEFLEET_type_"));
            Click("Flight");
            Assert.True(Logged("OpenVD.aspx?kuserdir=ACME001&Library=flight&"));
            Assert.True(Logged("WebDAV list ACME001_flight_"));
            Click("Preview");
            Assert.True(Logged("Preview.aspx?kuserdir=ACME001&Library=flight&"));
            Click("Fleet");
            Assert.True(Logged("Preview.aspx?kuserdir=ACMEFLEET&Library=fleet&"));
        }

        [Fact]
        public void ManageDocs_PreparesTheSessionFolderAndStopsAtTheHiddenStrings()
        {
            Login();
            Click("Manage Docs");
            Assert.True(Logged("OpenVD created ACMEFLEET_groundconsole_"));
            Assert.True(Logged("GET " + Port + "/ACMEFLEET_groundconsole_"));
            Assert.True(Logged("WebDAV list ACMEFLEET_groundconsole_"));
            string windows = "";
            for (int i = 0; i < 50 && !windows.Contains("\"Cannot connect to https://" + Port + "/ACMEFLEET_groundconsole_"); i++)
                windows = Windows();
            Assert.Contains("\"Fleet Files\"", windows);
            Assert.Contains("\"Cannot connect to https://" + Port + "/ACMEFLEET_groundconsole_", windows);
            Assert.Contains("WebDavPropertyNames", windows);
        }

        /// <summary>
        /// Mount as drive and Open in Explorer pass the WebClient service check and map through the
        /// drive stand-in (then stop at Windows' drive list: Known limits); Unmount lists both
        /// mappings and unmaps them.
        /// </summary>
        [Fact]
        public void MountOpenUnmount_MapThroughTheDriveStandIn()
        {
            Login();
            Click("Manage Docs");
            Assert.True(Logged("WebDAV list ACMEFLEET_groundconsole_"));
            Click("Fleet Files", 344, -14);
            Click("OK");
            Click("Fleet Files", 554, -14);
            Click("OK");
            Click("Fleet Files", 446, -14);
            Click("Unmap all");
            Click("Fleet Files", 446, -14);
            Thread.Sleep(1000);
            Assert.DoesNotContain("\"Unmap all\"", Windows());
        }

        [Fact]
        public void PagesAndBackForward_ShowTheServerPagesOfTheSession()
        {
            Login();
            Click("Preview");
            Assert.True(Logged("Preview.aspx?kuserdir=ACMEFLEET&Library=fleet&LoggedInUser=ACMEFLEET&SessionID="));
            Click("Back");
            Click("Back");
            Assert.True(Logged("/Dashboard/index.aspx?u=ACMEFLEET"));
            Click("Forward");
            Click("Forward");
            Assert.True(Logged("Preview.aspx?kuserdir=ACMEFLEET&Library=fleet"));
            Click("and Release");
            Assert.True(Logged("stage.aspx?kuserdir=ACMEFLEET&Library=fleet&"));
            Click("Status");
            Assert.True(Logged("MonitorStatusMenu.aspx?fleet=ACMEFLEET&"));
            Click("Extra Features");
            Assert.True(Logged("POST " + Port + "/ExtraFeatures/ConfigurationMenu.aspx -> 200 Extra Features; Fleet=ACMEFLEET"));
            Click("Dashboard");
            Assert.True(Logged("/Dashboard/index.aspx?u=ACMEFLEET"));
        }

        /// <summary>A publication account: Distribute, and the publication's preview and subscription status.</summary>
        [Fact]
        public void Distribute_PublicationAccountStagesItsPublication()
        {
            Start("-user PUBSFLEET -password pubs-pass", "/Dashboard/index.aspx?u=PUBSFLEET&CurrentACKuser=PUB001&");
            Click("Distribute");
            Assert.True(Logged("stage.aspx?kuserdir=PUB001&Library=pubs&SpecialLogin=&CodeID=DHC-FD&LoggedInUser=PUBSFLEET&IsPubFleet=Y&"));
            Click("Preview");
            Assert.True(Logged("Preview.aspx?kuserdir=PUB001&Library=pubs&LoggedInUser=PUBSFLEET&"));
            Click("Status");
            Assert.True(Logged("SubscriptionsStatus.aspx?kuser=PUB001&CodeID=DHC-FD&"));
        }

        [Fact]
        public void RightsProtectionAndAbout_OpenOnThePaneFolderAndTheInstallerCode()
        {
            string folder = Path.Combine(_home, "fleet docs");
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(_home, ".mono/registry/CurrentUser/software/zensarex/velberio/values.xml"),
                File.ReadAllText(Path.Combine(_home, ".mono/registry/CurrentUser/software/zensarex/velberio/values.xml"))
                    .Replace("</values>", "<value name=\"localFleetFolder\" type=\"string\">" + folder + "/</value></values>"));
            Login();
            Click("Manage Docs");
            Assert.True(Logged("WebDAV list ACMEFLEET_groundconsole_"));
            Click("menuStrip1", 38, 16);
            Thread.Sleep(1000);
            Click("menuStrip1", 108, 87);
            // The wizard (003) started by Console on the pane's folder, backslashed for Windows.
            string started = "DigitalRightsEditor.exe " + folder.Replace('/', '\\'), line = null;
            for (int i = 0; i < 100 && line == null; i++, Thread.Sleep(100))
                line = Run("ps", "-eo pid,args").Split('\n').FirstOrDefault(l => l.EndsWith(started));
            Assert.NotNull(line);
            Process.GetProcessById(int.Parse(line.Trim().Split(' ')[0])).Kill();

            Click("menuStrip1", 140, 16);
            string windows = "";
            for (int i = 0; i < 50 && !windows.Contains("\"Installation: CUSTOMER-FD\""); i++)
                windows = Windows();
            Assert.Contains("\"About Console\"", windows);
            Assert.Contains("\"Installation: CUSTOMER-FD\"", windows);
        }

        [Fact]
        public void AutoUpdate_AsksTheVersionDownloadsAndUnpacksUpToTheInstallerStep()
        {
            Start("-autoupdate CUSTOMER-FD", "updater CUSTOMER-FD: 2.1.0.0");
            Assert.True(Logged("download CUSTOMER-FD-2.1.0.0.zip"));
            string windows = "";
            for (int i = 0; i < 100 && !windows.Contains("\"Error: "); i++, Thread.Sleep(100))
                windows = Windows();
            // The installer runs through cmd, which Linux lacks; everything before it has run.
            Assert.Contains("\"ZENSAREX Console Updater\"", windows);
            Assert.Contains("\"Error: Cannot find the specified file", windows);
        }

        /// <summary>The geometry string written on close restores the same window at the next start.</summary>
        [Fact]
        public void Geometry_SavedStringRestoresTheWindow()
        {
            using (var closed = new Form { StartPosition = FormStartPosition.Manual, Location = new System.Drawing.Point(40, 30), Size = new System.Drawing.Size(500, 400) })
            using (var next = new Form())
            using (var offScreen = new Form())
            {
                closed.Show();
                string saved = RenneVikGroundView.GeometryToString(closed);
                RenneVikGroundView.GeometryFromString(saved, next);

                Assert.Equal("40|30|500|400|Normal", saved);
                Assert.Equal(closed.Bounds, next.Bounds);
                Assert.Equal(FormStartPosition.Manual, next.StartPosition);

                RenneVikGroundView.GeometryFromString("40|30|50000|400|Normal", offScreen);
                Assert.Equal(FormStartPosition.WindowsDefaultLocation, offScreen.StartPosition);
            }
        }
    }
}
