/*
 * Drives Console.exe through a ConsoleRun that has its own home and display, logged in against the
 * shared DocsPortalFixture, and checks what the portal logged and which window names are listed.
 * xunit builds a new class instance per test, so each test gets a fresh ConsoleRun from the
 * constructor, which Dispose ends, while the portal fixture is shared by the whole class. Files
 * under the run's Home can be edited between construction and Start, which is why Login and Start
 * are called inside each test. Three tests never start the exe: they call the view's
 * type-repository command and geometry helpers in-process.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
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
        /// <summary>
        /// Created before Console starts, so a test can first change the run's registry file or
        /// folders, as the rights-protection test does.
        /// </summary>
        private readonly ConsoleRun _console;

        public ViewJobsTests(DocsPortalFixture portal)
        {
            _portal = portal;
            // ownDisplay: true gives the run its own X display, so clicks at window-relative
            // coordinates hit the same spots in every run.
            _console = ConsoleRun.OwnHome(portal, ownDisplay: true);
        }

        /// <summary>
        /// Runs after every test and ends that test's Console run and display.
        /// </summary>
        public void Dispose() => _console.Dispose();

        private void Login()
        {
            // The password on the command line logs in without typing into the login dialog; the
            // second argument is the dashboard request for the account.
            _console.Start("-user ACMEFLEET -password fleet-pass", "/Dashboard/index.aspx?u=ACMEFLEET");
            // Waits for a window named Logout to be listed before any button is clicked.
            _console.Windows("\"Logout\"", 5);
            Thread.Sleep(500);
        }

        /// <summary>
        /// Host and port of the fixture as they appear in portal log lines and built addresses;
        /// port 5000 gives "localhost:5000".
        /// </summary>
        private string Port => "localhost:" + _portal.Port;

        [Fact]
        public void ModesAndRefresh_ReopenTheViewForFleetAircraftTypeAndFlight()
        {
            Login();
            _console.ClickWindow("Manage Docs");
            Assert.True(_console.Logged("OpenVD.aspx?kuserdir=ACMEFLEET&Library=fleet&"));
            Assert.True(_console.Logged("WebDAV list ACMEFLEET_groundconsole_"));
            _console.ClickWindow("Aircraft");
            Assert.True(_console.Logged("OpenVD.aspx?kuserdir=ACME001&Library=aircraft&"));
            Assert.True(_console.Logged("WebDAV list ACME001_groundconsole_"));
            // A click at an offset from the Aircraft window; the next assertion shows it fetches
            // the JSON tail list again, with its 3 rows.
            _console.ClickWindow("Aircraft", 270, -37);
            Assert.True(_console.Logged("tail list ACMEFLEET: 3 (json)"));
            // Both lists are bound again, and each rebinding reopens the aircraft's folder.
            Assert.True(_console.Logged("WebDAV list ACME001_groundconsole_"));
            Assert.True(_console.Logged("WebDAV list ACME001_groundconsole_"));
            _console.ClickWindow("Type");
            Assert.True(_console.Logged("WebDAV list ACMEFLEET_type_"));
            _console.ClickWindow("Flight");
            // Flight mode keeps the aircraft ACME001 selected before and only changes the library
            // and folder kind.
            Assert.True(_console.Logged("OpenVD.aspx?kuserdir=ACME001&Library=flight&"));
            Assert.True(_console.Logged("WebDAV list ACME001_flight_"));
            _console.ClickWindow("Preview");
            Assert.True(_console.Logged("Preview.aspx?kuserdir=ACME001&Library=flight&"));
            // Fleet switches kuserdir back to the fleet while the Preview page stays selected.
            _console.ClickWindow("Fleet");
            Assert.True(_console.Logged("Preview.aspx?kuserdir=ACMEFLEET&Library=fleet&"));
        }

        [Fact]
        public void ManageDocs_PreparesTheSessionFolderAndStopsAtTheHiddenStrings()
        {
            Login();
            _console.ClickWindow("Manage Docs");
            Assert.True(_console.Logged("OpenVD created ACMEFLEET_groundconsole_"));
            // The folder that OpenVD reported as created is then requested from the portal by its
            // path.
            Assert.True(_console.Logged("GET " + Port + "/ACMEFLEET_groundconsole_"));
            Assert.True(_console.Logged("WebDAV list ACMEFLEET_groundconsole_"));
            // Waits until the connection-error window for the session folder is listed and returns
            // the window listing, which the assertions below read.
            string windows = _console.Windows("\"Cannot connect to https://" + Port + "/ACMEFLEET_groundconsole_");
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
            _console.ClickWindow("Manage Docs");
            Assert.True(_console.Logged("WebDAV list ACMEFLEET_groundconsole_"));
            // Toolbar points of the Fleet Files window at y -14: x 344 and x 554 are the two
            // mapping jobs, each confirmed with OK, and x 446 is Unmount.
            _console.ClickWindow("Fleet Files", 344, -14);
            _console.ClickWindow("OK");
            _console.ClickWindow("Fleet Files", 554, -14);
            _console.ClickWindow("OK");
            _console.ClickWindow("Fleet Files", 446, -14);
            _console.ClickWindow("Unmap all");
            // Once both mappings are unmapped, a second Unmount must show no Unmap all window; the
            // one-second wait gives such a window time to appear before the listing is read.
            _console.ClickWindow("Fleet Files", 446, -14);
            Thread.Sleep(1000);
            Assert.DoesNotContain("\"Unmap all\"", _console.Windows());
        }

        /// <summary>A type repository's folder address or network path (by its method name) for fleet ACMEFLEET, session 7.</summary>
        private static string TypeRepository(string method, string webDavHost, string type)
        {
            // The command type is looked up by name and built with nonPublic true, because it is
            // not reachable as a public type or constructor from here.
            var command = (VelbeRioCommand)Activator.CreateInstance(typeof(VelbeRioModel).Assembly.GetType("VelbeRio.Commands.CommandShowTypeRepository"), true);
            // Only the WebDAV host is set on the server model; fleet, session 7 and Type mode give
            // the folder name ACMEFLEET_type_7.
            command.model = new VelbeRioModel { kUserDir = "ACMEFLEET", SessionID = 7, CurrentSelectedType = type, FleetAircraft = VelbeRioModel.FleetOrAircraftToggle.Type,
                ServerModel = new VelbeRio.Model.ServerModelWrapper(new VelbeRio.Model.ServerUrlModel()) { WebDavServerDomainName = webDavHost } };
            // The address methods are private, parameterless instance methods, so they are found
            // by name and their result is cast to string.
            return (string)command.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(command, null);
        }

        [Fact]
        public void OpenInExplorer_TypeNameWithSpaceStaysPlainInTheNetworkPath()
        {
            // With Port localhost:5000 the expected path is
            // \\localhost:5000@SSL@443\ACMEFLEET_type_7\A320 NEO, with the space left unescaped.
            Assert.Equal(@"\\" + Port + @"@SSL@443\ACMEFLEET_type_7\A320 NEO", TypeRepository("GetOpenFileExplorerUrl", Port, "A320 NEO"));
        }

        [Fact]
        public void TypeRepository_DefaultWebDavHostGivesTheFleetsOwnHost()
        {
            // The webdav.docsportal.example host is not used as given: the fleet name plus "Type"
            // becomes the first label, giving ACMEFLEETType.docsportal.example for both the https
            // address and the network path.
            Assert.Equal("https://ACMEFLEETType.docsportal.example/ACMEFLEET_type_7/A320", TypeRepository("GetExplorerBrowsersDstUrl", "webdav.docsportal.example", "A320"));
            Assert.Equal(@"\\ACMEFLEETType.docsportal.example@SSL@443\ACMEFLEET_type_7\A320", TypeRepository("GetOpenFileExplorerUrl", "webdav.docsportal.example", "A320"));
        }

        [Fact]
        public void PagesAndBackForward_ShowTheServerPagesOfTheSession()
        {
            Login();
            _console.ClickWindow("Preview");
            Assert.True(_console.Logged("Preview.aspx?kuserdir=ACMEFLEET&Library=fleet&LoggedInUser=ACMEFLEET&SessionID="));
            // Back twice, then Forward twice, walk the view's history from the preview to the
            // dashboard and back again.
            _console.ClickWindow("Back");
            _console.ClickWindow("Back");
            Assert.True(_console.Logged("/Dashboard/index.aspx?u=ACMEFLEET"));
            _console.ClickWindow("Forward");
            _console.ClickWindow("Forward");
            Assert.True(_console.Logged("Preview.aspx?kuserdir=ACMEFLEET&Library=fleet"));
            _console.ClickWindow("and Release");
            Assert.True(_console.Logged("stage.aspx?kuserdir=ACMEFLEET&Library=fleet&"));
            _console.ClickWindow("Status");
            Assert.True(_console.Logged("MonitorStatusMenu.aspx?fleet=ACMEFLEET&"));
            _console.ClickWindow("Extra Features");
            // Extra Features is a POST, and the portal's log line carries its status, page title
            // and the fleet field from the form.
            Assert.True(_console.Logged("POST " + Port + "/ExtraFeatures/ConfigurationMenu.aspx -> 200 Extra Features; Fleet=ACMEFLEET"));
            _console.ClickWindow("Dashboard");
            Assert.True(_console.Logged("/Dashboard/index.aspx?u=ACMEFLEET"));
        }

        /// <summary>A publication account: Distribute, and the publication's preview and subscription status.</summary>
        [Fact]
        public void Distribute_PublicationAccountStagesItsPublication()
        {
            // Starts without Login: the publication account's dashboard request names its
            // publication PUB001 as CurrentACKuser.
            _console.Start("-user PUBSFLEET -password pubs-pass", "/Dashboard/index.aspx?u=PUBSFLEET&CurrentACKuser=PUB001&");
            _console.ClickWindow("Distribute");
            // For a publication account the stage page gets the publication as kuserdir, library
            // pubs, its CodeID and IsPubFleet=Y.
            Assert.True(_console.Logged("stage.aspx?kuserdir=PUB001&Library=pubs&SpecialLogin=&CodeID=DHC-FD&LoggedInUser=PUBSFLEET&IsPubFleet=Y&"));
            _console.ClickWindow("Preview");
            Assert.True(_console.Logged("Preview.aspx?kuserdir=PUB001&Library=pubs&LoggedInUser=PUBSFLEET&"));
            _console.ClickWindow("Status");
            Assert.True(_console.Logged("SubscriptionsStatus.aspx?kuser=PUB001&CodeID=DHC-FD&"));
        }

        [Fact]
        public void RightsProtectionAndAbout_OpenOnThePaneFolderAndTheInstallerCode()
        {
            string folder = Path.Combine(_console.Home, "fleet docs");
            Directory.CreateDirectory(folder);
            // The folder is added to the run's Mono registry file before Console starts, with a
            // trailing slash; the space in "fleet docs" makes it a path with a blank.
            File.WriteAllText(Path.Combine(_console.Home, ".mono/registry/CurrentUser/software/zensarex/velberio/values.xml"),
                File.ReadAllText(Path.Combine(_console.Home, ".mono/registry/CurrentUser/software/zensarex/velberio/values.xml"))
                    .Replace("</values>", "<value name=\"localFleetFolder\" type=\"string\">" + folder + "/</value></values>"));
            Login();
            _console.ClickWindow("Manage Docs");
            Assert.True(_console.Logged("WebDAV list ACMEFLEET_groundconsole_"));
            // A click on the menu bar opens a menu, and after a one-second pause a second click
            // picks an item in it.
            _console.ClickWindow("menuStrip1", 38, 16);
            Thread.Sleep(1000);
            _console.ClickWindow("menuStrip1", 108, 87);
            // The wizard (003) started by Console on the pane's folder, backslashed for Windows.
            string started = "DigitalRightsEditor.exe " + folder.Replace('/', '\\'), line = null;
            // Polls the process list every 100 ms, up to 100 times (about 10 s), for a command
            // line ending in the wizard and folder.
            for (int i = 0; i < 100 && line == null; i++, Thread.Sleep(100))
                line = _console.Run("ps", "-eo pid,args").Split('\n').FirstOrDefault(l => l.EndsWith(started));
            Assert.NotNull(line);
            // The pid is the first field of the trimmed ps line; the wizard is killed so that it
            // does not outlive the test.
            Process.GetProcessById(int.Parse(line.Trim().Split(' ')[0])).Kill();

            _console.ClickWindow("menuStrip1", 140, 16);
            string windows = _console.Windows("\"Installation: CUSTOMER-FD\"");
            Assert.Contains("\"About Console\"", windows);
            Assert.Contains("\"Installation: CUSTOMER-FD\"", windows);
        }

        [Fact]
        public void AutoUpdate_AsksTheVersionDownloadsUnpacksAndRunsTheInstallerThroughCmd()
        {
            // The second argument is the updater's log line that reports the version for the
            // installation code.
            _console.Start("-autoupdate CUSTOMER-FD", "updater CUSTOMER-FD: 2.1.0.0");
            Assert.True(_console.Logged("download CUSTOMER-FD-2.1.0.0.zip"));
            // The installer step reaches the cmd stand-in with the unpacked installer and its arguments.
            string log = Path.Combine(_console.Home, "stubs.log");
            // stubs.log is written by the cmd command that Console runs, so the test waits up to
            // 10 for it to exist before reading it.
            ConsoleRun.Until(() => File.Exists(log), 10);
            Assert.Matches(@"cmd /c \S*/ConsoleSetup\.exe /quiet & ", File.ReadAllText(log));
            // On success the dialog closes itself (an error would leave it open with its log).
            Assert.True(ConsoleRun.Until(() => !_console.Windows().Contains("\"ZENSAREX Console Updater\""), 10));
        }

        /// <summary>While the update service has not answered yet, the dialog already shows the step it is on.</summary>
        [Fact]
        public void AutoUpdate_ShowsTheStepWhileTheServiceHasNotAnswered()
        {
            // Port 0 lets the system pick a free loopback port; the listener accepts no connection
            // and sends nothing, so requests to it get no answer.
            var silent = new TcpListener(IPAddress.Loopback, 0);
            silent.Start();
            try
            {
                // The script gets the silent listener's port, so Console's service requests go to
                // a port that never answers.
                _console.Run("bash", $"{ConsoleRun.Root}/stubs/docsportal/point-console.sh {((IPEndPoint)silent.LocalEndpoint).Port}");
                _console.Start("-autoupdate CUSTOMER-FD");
                string step = "\"Download new installer version for CUSTOMER-FD...\"";
                Assert.Contains(step, _console.Windows(step, 30));
            }
            finally
            {
                // Stops the listener even when the assertion fails.
                silent.Stop();
            }
        }

        /// <summary>The geometry string written on close restores the same window at the next start.</summary>
        [Fact]
        public void Geometry_SavedStringRestoresTheWindow()
        {
            // Manual placement at 40,30 with size 500x400 gives known bounds to save.
            using (var closed = new Form { StartPosition = FormStartPosition.Manual, Location = new System.Drawing.Point(40, 30), Size = new System.Drawing.Size(500, 400) })
            using (var next = new Form())
            using (var offScreen = new Form())
            {
                // Shown so that the bounds read on save are those of a live window.
                closed.Show();
                string saved = RenneVikGroundView.GeometryToString(closed);
                RenneVikGroundView.GeometryFromString(saved, next);

                // Saved as left|top|width|height|window state.
                Assert.Equal("40|30|500|400|Normal", saved);
                Assert.Equal(closed.Bounds, next.Bounds);
                Assert.Equal(FormStartPosition.Manual, next.StartPosition);

                // A width of 50000 cannot fit on screen, so the geometry is not applied and the
                // form keeps the default start position.
                RenneVikGroundView.GeometryFromString("40|30|50000|400|Normal", offScreen);
                Assert.Equal(FormStartPosition.WindowsDefaultLocation, offScreen.StartPosition);
            }
        }
    }
}
