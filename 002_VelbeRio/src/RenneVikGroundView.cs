/*
 * Main console window. At start-up it builds a model and a controller, restores window geometry
 * and registry settings, and triggers the login button so the login flow runs before any view is
 * shown. After login, two things together decide which command the controller executes: the
 * selected mode radio (fleet, aircraft, type or flight) and the last pressed navigation button.
 * Those commands call back into public methods here to show the embedded WebView2 browser, the
 * paired explorer panes or the blank splash page. LastSelectedButton, the model's FleetAircraft
 * value and the selected tail number or type are the state most handlers read. The browser core is
 * created asynchronously on Load, and a URL queue plus a status flag shape what Back and Forward
 * do.
 */
using VelbeRio;
using VelbeRio.Commands;
using VelbeRio.Controls;
using VelbeRio.Core;
using VelbeRio.Model;
using VelbeRio.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Net;
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.WinForms;
using static VelbeRio.VelbeRioModel;

namespace VelbeRio
{
    public partial class RenneVikGroundView : Form
    {
        /// <summary>
        /// Shared application state. Handlers write mode, selection and session values here, and
        /// the commands executed by Controller read them.
        /// </summary>
        public VelbeRioModel Model;
        /// <summary>
        /// Created with this form so that commands can call back into its public methods, such as
        /// ShowWebBrowser, BindAircraftList and UpdateDisplay.
        /// </summary>
        public VelbeRioController Controller;
        /// <summary>
        /// Navigation button whose view is active. FleetOrAircraftTailChanged uses it to choose
        /// which view to reload, SetRadioToggleColors paints it, and Back, Forward and
        /// NavigationCompleted branch on it. Null means no button is highlighted, and a later
        /// reload then falls back to the repository view.
        /// </summary>
        public Button LastSelectedButton;
        /// <summary>
        /// Pane picked by ShowExplorerBrowsers from pageSrcDestView's children, using a name built
        /// from the mode and the current selection.
        /// </summary>
        public ExplorerDoublePane explorerDoublePaneCurrent;

        /// <summary>
        /// URLs recorded by NavigationCompleted while the updates or notifications view is active,
        /// each added once. In the updates view, Back and Forward dequeue from the front of this
        /// queue, so they replay pages in the order first recorded.
        /// </summary>
        private readonly Queue<string> updatesBrowserHistory = new Queue<string>();

        /// <summary>
        /// Set by WM_SIZING and cleared on WM_EXITSIZEMOVE, so the final redraw runs once per
        /// drag-resize and not after a plain move.
        /// </summary>
        private bool inSizing;
        
        /// <summary>
        /// True while the status view shows the top MonitorStatus page without the sortByDevice=1
        /// query. Back does nothing in that state.
        /// </summary>
        private bool IsRootStatusPage = false;

        #region Form Init and Events
        private void TestVersionCorrectChange()
        {
            string entryVersion = Assembly.GetEntryAssembly().GetName().Version.ToString();
            string fileVersion = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileVersion;
            string productVersion = Application.ProductVersion;

            string message = "Assembly version: " + entryVersion + "\r\n"
                                        + "File version: " + fileVersion + "\r\n"
                                        + "Product version: " + productVersion;

            if (!entryVersion.Substring(entryVersion.LastIndexOf('.') + 1).Equals("0"))
            {
                MessageBox.Show("Error while version check: " + "assembly version should end with zero.\r\n" + message, "ADVANCED INSTALLER WARNING!");
            }
            // Despite its name this counts the dots in the product version. Fewer than two, as in
            // "1.2", fails the second check.
            int countDotsInFileVersion = productVersion.Count(x => x == '.');

            if (productVersion != fileVersion || entryVersion.IndexOf(productVersion) != 0 || entryVersion.IndexOf(fileVersion) != 0 || countDotsInFileVersion < 2)
            {
                MessageBox.Show("Error while version check: " + "assembly, file, and product versions should be equal.\r\n" +
                               "Assembly version should end with 0.\r\n" +
                               "File version should have at least two dots and should have fourth subverion empty or zero.\r\n\r\n" +
                               message, "ADVANCED INSTALLER WARNING!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            // UpdateDisplay later rewrites the title with the same version, choosing the prefix by
            // publication mode.
            this.Text = "Console v" + entryVersion;

        }

        /// <summary>
        /// Session-keeping command that the controller runs right after login. Its SessionExpired
        /// event is subscribed in the constructor and may be raised off the UI thread.
        /// </summary>
        public VelbeRio.Commands.CommandSessionControl objSessionControl = new VelbeRio.Commands.CommandSessionControl();
        /// <summary>
        /// Constructor order matters. Controls must exist before the version and geometry code
        /// touch the form, and the model must exist before the controller and settings fill it.
        /// Show must come before PerformClick, because Button.PerformClick only raises Click when
        /// the button can be selected, which requires it to be visible. The aircraft directory
        /// argument is applied last, after login has filled the aircraft list.
        /// </summary>
        public RenneVikGroundView(string userName, string userPassword, string aircraftKuserdir)
        {
            InitializeComponent();

            TestVersionCorrectChange();

            // An empty saved geometry leaves the designer's centred, maximized defaults in place.
            GeometryFromString(Settings.Default.WindowGeometry, this);

            Model = new VelbeRioModel();

            Controller = new VelbeRioController(this);

            // Proxy settings come from the registry and are later used for browser navigation, URL
            // checks and WebDAV destinations.
            Model.ServerModel.CurrentProxy = Core.ProxyHelper.LoadFromReg();
            Model.UserID = userName;
            Model.Password = userPassword;
            // Cleared here. UpdateDisplay and the selection handlers return early while it is
            // true.
            Model.LogOnInProgress = false;

            // GetlocalSettings returns an empty string for a missing key, so CodeID receives the
            // empty value in that case.
            Model.CodeID = GetlocalSettings("LastCodeID");
            Icon = ResourceHelper.GetFormIcon(Model.CodeID);
            rbFlight.Text = "Flight";

            // The same code-to-splash mapping runs again on every login click, so a CodeID changed
            // by login shows its own picture. Any unlisted code gets the default FrontScreen
            // image.
            if (Model.CodeID == CodeId.Belvebex || Model.CodeID == CodeId.BRINOTOR)
            {
                pictureBox1.Image = Resources.FrontScreenBA;
            }
            else if (Model.CodeID == CodeId.Ralsaro)
            {
                  pictureBox1.Image =  Resources.FrontScreenRalsaro;
            }
            else if (Model.CodeID == CodeId.DalneFen)
            {
                 pictureBox1.Image = Resources.FrontScreenDalneFen;
            }
            else if (Model.CodeID == CodeId.BRATATRO)
            {
                
                pictureBox1.Image = Resources.FrontScreenBRATATRO;
            }
            else pictureBox1.Image = Resources.FrontScreen;

            // Subscribed before login, so an expiry reported by the session command is handled
            // here.
            objSessionControl.SessionExpired += ObjSessionControl_SessionExpired;

            // Starts on the splash tab (index 2) until a command shows the browser or explorer
            // tab.
            ShowBlankPage();

            // Only the exact registry text "DoublePane" enables dual panes. A missing or different
            // value hides the local pane.
            Model.bShowDualPane = GetlocalSettings("DualPaneView") == "DoublePane";
            SetDualPaneView();

            int nStartup;
            // A missing or non-numeric StartupView falls back to Automatic. A number is cast to
            // the enum without a range check.
            if (int.TryParse(GetlocalSettings("StartupView"), out nStartup))
            {
                Model.StartupView = (StartupViewEnum)nStartup;
            }
            else
            {
                Model.StartupView = StartupViewEnum.Automatic;
            }



            bool bLogEnabled;
            // LogEnabled keeps the model's default when the value is absent or does not parse as a
            // boolean.
            if (Boolean.TryParse(GetlocalSettings("LogEnabled"), out bLogEnabled))
            {
                Model.LogEnabled = bLogEnabled;
            }
            // Showing the form also raises Load, which starts the asynchronous WebView2 setup.
            Show();



            // The rights-protection menu item appears only when at least one configured launcher
            // path exists on disk. An empty list hides it.
            rightsProtectionToolStripMenuItem.Visible = Model.ServerModel.LaunchDrmPath.Any(f => File.Exists(f));
            // Stays disabled until UpdateDisplay sees a logged-in user.
            mobileDeviceSecurityToolStripMenuItem.Enabled = false;

            // Runs the login flow at once, since no user is logged in yet.
            btnLogin.PerformClick();

            // Selection is skipped for an empty argument and for any directory whose name contains
            // "spare" in any letter case.
            if (!string.IsNullOrEmpty(aircraftKuserdir) && (aircraftKuserdir.IndexOf("spare", StringComparison.OrdinalIgnoreCase) < 0))
            {
                PerformAircraftSelection(aircraftKuserdir);
            }
        }

        /// <summary>
        /// Looks the directory up in the first column of Model.AircraftList and uses that position
        /// directly as the tail combo index, so the combo rows must follow the same order.
        /// Selecting a row and then clicking the Aircraft radio switches to aircraft mode. No match
        /// leaves the selection unchanged.
        /// </summary>
        private void PerformAircraftSelection(string aircraftKuserdir)
        {
            var aircraftListItemIndex = Model.AircraftList.FindIndex(m => m[0] == aircraftKuserdir);
            if (aircraftListItemIndex > -1)
            {
                cbTailNumbers.SelectedIndex = aircraftListItemIndex;
                rbAircraft.PerformClick();
            }
        }

        /// <summary>
        /// Reads one value from the console registry store and turns it into text. A missing value
        /// becomes an empty string, so callers can TryParse or compare without a null check.
        /// </summary>
        private string GetlocalSettings(string regStrValue)
        {
            ConsoleRegistry registry = new ConsoleRegistry();

            var value = registry.TryGetValue(regStrValue, false);
            if (value == null)
                return string.Empty;

            return value.ToString();
        }

        /// <summary>
        /// One button toggles between login and logout, chosen by whether Model.LoggedInUserName is
        /// empty. Login runs the login command, then the session command, then either opens
        /// settings or waits for the session and loads the current view. Logout clears the WebView2
        /// profile data first and only then runs the logout command. Because the handler is async
        /// void, control returns to the caller at that await.
        /// </summary>
        private async void btnLogin_Click(object sender, EventArgs e)
        {
            if (Model.CodeID == CodeId.Belvebex || Model.CodeID == CodeId.BRINOTOR)
            {
                pictureBox1.Image = Resources.FrontScreenBA;
            }
            else if (Model.CodeID == CodeId.Ralsaro)
            {
                 pictureBox1.Image =  Resources.FrontScreenRalsaro;
            }
            else if (Model.CodeID == CodeId.DalneFen)
            {
                   pictureBox1.Image = Resources.FrontScreenDalneFen;
            }
            else if (Model.CodeID == CodeId.BRATATRO)
            {
                
                pictureBox1.Image = Resources.FrontScreenBRATATRO;
            }
            else
            {
            pictureBox1.Image = Resources.FrontScreen;}

            // An empty name means nobody is logged in, so this branch performs a login.
            if (Model.LoggedInUserName.Length == 0)
            {
                var commandLogin = new VelbeRio.Commands.CommandLogin();
                Controller.Execute(commandLogin);

                // The session command starts work that fills SessionID and SessionKey.
                // WaitUntilSessionInitialized below depends on that.
                Controller.Execute(objSessionControl);

                // Login can change CodeID, so the icon is refreshed from the new value.
                Icon = ResourceHelper.GetFormIcon(Model.CodeID);
                rbFlight.Text = "Flight";

                // Settings take priority: when login asks for the settings dialog, no view is
                // loaded.
                if (commandLogin.OpenSystemSettingsDialog)
                {
                    setupToolStripMenuItem_Click(sender, e);
                }
                else if (commandLogin.LoginSuccessful)
                {
                    // Views need a session ID and key, so the first view loads only after both are
                    // set.
                    WaitUntilSessionInitialized();
                    FleetOrAircraftTailChanged();
                    
                }
            }
            else
            {
                // Completes before the logout command, so the old user's cookies and cached pages
                // are removed first. It uses BrowserMain.CoreWebView2, which exists only after
                // InitializeAsync has finished.
                await ClearBrowsingDataAsync();

                var command = new VelbeRio.Commands.CommandLogout();
                Controller.Execute(command);
            }
        }

        /// <summary>
        /// Clears all browsing data of the WebView2 profile used by BrowserMain. It logs the
        /// profile folder before starting and logs again when finished.
        /// </summary>
        private async Task ClearBrowsingDataAsync()
        {
            var specificWebView = BrowserMain.CoreWebView2;
            var profile = specificWebView.Profile;
            AppLogger.Info($"Clearing browser data in the folder '{profile.ProfilePath}'");
            await profile.ClearBrowsingDataAsync();
            AppLogger.Info("Clearing browser data completed.");
        }

        /// <summary>
        /// Polls in 100 ms steps on the UI thread until the session ID is non-zero and the key is
        /// non-empty. It pumps messages each round and has no timeout.
        /// </summary>
        private void WaitUntilSessionInitialized()
        {
            // logon command fires thred with SessionControlCommand command execution
            // wait untill UI interface responds/ updates it's model
            while (Model.SessionID == 0 || string.IsNullOrEmpty(Model.SessionKey))
            {
                System.Threading.Thread.Sleep(100);
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Only this path repaints at once. The other startup choices just set the field and rely
        /// on a later RadioToggleButton call to paint.
        /// </summary>
        public void SelectDashboardButton()
        {
            LastSelectedButton = btnDashBoard;
            SetRadioToggleColors();
        }
        
        public void SelectRepositoryButton()
        {
            LastSelectedButton = btnRepository;
        }

        /// <summary>
        /// Maps the saved startup preference to the navigation button that the first view load will
        /// use. Automatic asks the menu configuration in this order: dashboard, manage docs,
        /// monitor status, extra features, then falls back to the dashboard. When manage docs is
        /// chosen but CustomLoginDenyManageDocs is set, the dashboard is used instead. Any other
        /// enum value leaves LastSelectedButton unchanged.
        /// </summary>
        public void SelectStartupViewButton()
        {
            if (Model.StartupView == StartupViewEnum.Automatic)
            {
                if (Model.ConsoleMenuConfig.AutoOpenDashboard())
                {
                    SelectDashboardButton();
                }
                else if (Model.ConsoleMenuConfig.AutoOpenManageDocs())
                {
                    if (Model.CustomLoginDenyManageDocs)
                    {
                        SelectDashboardButton();
                    }
                    else
                    {
                        LastSelectedButton = btnRepository;
                    }
                }
                else if (Model.ConsoleMenuConfig.AutoOpenMonitorStatus())
                {
                    LastSelectedButton = btnStatus;
                }
                else if (Model.ConsoleMenuConfig.AutoOpenExtraFeatures())
                {
                    LastSelectedButton = btnNotifications;
                }
                else
                {
                    SelectDashboardButton();
                }
            }
            else if (Model.StartupView == StartupViewEnum.Dashboard)
            {
                SelectDashboardButton();
            }
            else if (Model.StartupView == StartupViewEnum.MonitorStatus)
            {
                LastSelectedButton = btnStatus;
            }
            else if (Model.StartupView == StartupViewEnum.ManageDocs)
            {
                if (Model.CustomLoginDenyManageDocs)
                {
                    SelectDashboardButton();
                }
                else
                {
                LastSelectedButton = btnRepository;    
                }
            }
            else if (Model.StartupView == StartupViewEnum.Preview)
            {
                LastSelectedButton = btnPreview;
            }
            else if (Model.StartupView == StartupViewEnum.ExtraFeatures)
            {
                LastSelectedButton = btnNotifications;
            }
        }
        

        private void InitAutomaticStartup()
        {

        }
        #endregion

        #region Show / Hide Grids and Nav Buttons

        
        /// <summary>
        /// Navigates the browser without switching tabs or resizing it, so the page loads in the
        /// background. Proxy credentials for the URL are set first, and any error is logged, not
        /// thrown.
        /// </summary>
        public void ShowWebBrowserHidden(string url)
        {
            try
            {
                AppLogger.Info("Browser navigation: " + url);
                Core.ProxyHelper.SetProxyCredentials(
                        Model.ServerModel.CurrentProxy, url);

                BrowserMain.CoreWebView2.Navigate(url);
            }
            catch (Exception ex)
            {
                AppLogger.Error(ex, "Browser navigation error: " + url);
            }
        }

        /// <summary>
        /// Shows a URL on the browser tab, placing the control 20 px below the page top to leave
        /// room for the Back and Forward buttons. It first loads about:blank and pumps messages to
        /// clear the old page. Then it sets proxy data and navigates with GET, or with POST when
        /// postData is given. Errors in either phase are logged, and the tab is still shown.
        /// </summary>
        public void ShowWebBrowser(string url, byte[] postData = null, string additionalHeaders = null)
        {
            AppLogger.Info("Browser navigation: " + url);

            BrowserMain.Left = pageBrowser.Left;
            BrowserMain.Top = pageBrowser.Top + 20;
            BrowserMain.Width = pageBrowser.Width;
            BrowserMain.Height = pageBrowser.Height - 20;
            try
            {
                // NavigationCompleted ignores about:blank, so this reset adds nothing to the
                // history queue.
                BrowserMain.CoreWebView2.Navigate("about:blank");
            }
            catch (Exception ex)
            {
                AppLogger.Error(ex, "Url: " + url);
            }


            Application.DoEvents();
            try
            {
                Core.ProxyHelper.SetProxyCredentials(
                        Model.ServerModel.CurrentProxy, url);

                AppProxy appProxy = Core.ProxyHelper.GetAppProxyInfo(Model.ServerModel.CurrentProxy, url);

                // A process-wide environment variable. It stays set after this call and is
                // rewritten on every ShowWebBrowser call.
                Environment.SetEnvironmentVariable("HTTP_proxy", appProxy.ServerUrl);
                AppLogger.Info("Setting environment HTTP_proxy: " + appProxy.ServerUrl +
                    (!Model.ServerModel.CurrentProxy.UseProxy ? " PROXY DISABLED BY USER!" : ""));

                // Without a body this is a plain GET navigation.
                if (postData == null)
                {
                    BrowserMain.CoreWebView2.Navigate(url);
                }
                else
                {
                    // The body is wrapped in a stream for the POST request. The one-second sleep
                    // keeps the block, and with it the stream, alive after the request starts,
                    // before using disposes it. additionalHeaders is passed as one raw header
                    // string.
                    using (Stream dataStream = new MemoryStream(postData))
                    {
                        var webResourceRequest = BrowserMain.CoreWebView2.Environment.CreateWebResourceRequest(url, "POST",dataStream, additionalHeaders);

                        BrowserMain.CoreWebView2.NavigateWithWebResourceRequest(webResourceRequest);
                        System.Threading.Thread.Sleep(1000);
                    }
                }
            }
            catch (Exception ex)
            {
                AppLogger.Error(ex, "ShowWebBrowser: " + url);
                System.Console.WriteLine("Exception occured");
            }


            // Index 0 is pageBrowser, following the order the pages were added to tbCtrlScreens.
            // The tab strip is shrunk to almost nothing, so pages change only through code like
            // this.
            tbCtrlScreens.SelectedIndex = 0;
            pageBrowser.Select();
            if (BrowserMain.CanFocus)
            {
                BrowserMain.Focus();
            }
        }

        public void ShowBlankPage()
        {
            pageBlank.Select();
            // Index 2 is pageBlank, which holds the splash picture.
            tbCtrlScreens.SelectedIndex = 2;
        }

        /// <summary>
        /// Returns true when a GET of the URL downloads without an exception, and false for any
        /// failure, which is logged. The web client uses the current proxy. Basic authorization is
        /// added only when a WebDAV user name is set: user "a" with password "b" becomes "a:b",
        /// encoded as "Basic YTpi".
        /// </summary>
        public bool CheckUrl(string url)
        {
            AppLogger.Info(string.Format("Checking url {0}, proxy {1}", url, Model.ServerModel.CurrentProxy));
            using (WebClient wc = UrlContentHelper.GetWebClient(ProxyHelper.BuildIProxy(Model.ServerModel.CurrentProxy)))
            {
                if (!string.IsNullOrWhiteSpace(Model.WebdavUserName))
                {
                    // ASCII encoding turns any non-ASCII character in the name or password into
                    // '?'.
                    string credentials = Convert.ToBase64String(
                        Encoding.ASCII.GetBytes(
                            string.Format(
                                "{0}:{1}",
                                Model.WebdavUserName,
                                Model.WebdavPassword)));

                    wc.Headers[HttpRequestHeader.Authorization] = "Basic " + credentials;
                }

                try
                {
                    wc.DownloadString(url);
                    return true;
                }
                catch (Exception ex)
                {
                    AppLogger.Error(ex, "Checking url error: " + url + ", returns FALSE");
                    return false;
                }
            }
        }

        /// <summary>
        /// Calls CheckUrl and sleeps one second after each failure, stopping on success or after
        /// NbSecondsTimeout sleeps. CheckUrl runs first in the condition, so with a timeout of 3 it
        /// is called up to 4 times, and with 0 it is called once. The calling thread is blocked
        /// throughout.
        /// </summary>
        void WaitForURL(string path, int NbSecondsTimeout)
        {
            for (int i = 0; !CheckUrl(path) && i < NbSecondsTimeout; i++)
            {
                System.Threading.Thread.Sleep(1000);
            }
        }
        /// <summary>
        /// Switches to the explorer tab (index 1) and points the pane for the current mode and
        /// selection at the source URL. With a destination, it labels and colours the pane by mode
        /// and creates the remote folder on a background task. Only then does it set the
        /// destination, with WebDAV and proxy credentials, on the pane's thread.
        /// </summary>
        public void ShowExplorerBrowsers(string srcUrl, string destUrl)
        {
            pageSrcDestView.Select();
            tbCtrlScreens.SelectedIndex = 1;

            string pageControlName;
            // Pane names join the mode name and a key. Aircraft or flight mode with tail X gives
            // "AircraftX" or "FlightX". Type mode adds kUserDir and the type, and fleet mode uses
            // kUserDir alone.
            if (Model.FleetAircraft == FleetOrAircraftToggle.Aircraft || Model.FleetAircraft == FleetOrAircraftToggle.Flight)
            {
                pageControlName = Model.FleetAircraft.ToString() + Model.CurrentSelectedTailNumber;
            }
            else if (Model.FleetAircraft == FleetOrAircraftToggle.Type)
            {
                pageControlName = Model.FleetAircraft.ToString() + Model.kUserDir + Model.CurrentSelectedType;
            }
            else
            {
                pageControlName = Model.FleetAircraft.ToString() + Model.kUserDir;
            }

            // The pane must already exist under that name. A missing one yields null, and the next
            // call throws.
            explorerDoublePaneCurrent = (ExplorerDoublePane)pageSrcDestView.Controls[pageControlName];

            explorerDoublePaneCurrent.SetSourceUrl(srcUrl);

            if (destUrl != null)
            {
                if (Model.FleetAircraft == FleetOrAircraftToggle.Aircraft)
                {
                    explorerDoublePaneCurrent.setLabels("Local Files", Model.CurrentSelectedTailNumber + " Files", rbAircraft.BackColor, rbAircraft.ForeColor);
                }
                else if (Model.FleetAircraft == FleetOrAircraftToggle.Fleet)
                {
                    explorerDoublePaneCurrent.setLabels("Local Files", "Fleet Files", rbFleet.BackColor, rbFleet.ForeColor);
                }
                else if (Model.FleetAircraft == FleetOrAircraftToggle.Type)
                {
                    explorerDoublePaneCurrent.setLabels("Local Files", Model.CurrentSelectedType + " Files", rbType.BackColor, rbType.ForeColor);
                }
                else if(Model.FleetAircraft == FleetOrAircraftToggle.Flight)
                {
                    explorerDoublePaneCurrent.setLabels("Local Files", $"{Model.CurrentSelectedTailNumber} Flight Files", rbFlight.BackColor, rbFlight.ForeColor);
                }

                // Raising OnResize runs the Resize handler, which sizes every pane to the tab
                // page.
                this.SuspendLayout();
                this.OnResize(EventArgs.Empty);
                this.ResumeLayout();

                // In type mode the escaped type name is removed from the destination, so the
                // folder command creates the base path. For type "A B", every "A%20B" in the URL
                // is stripped.
                string baseUrlToCreate = Model.FleetAircraft != FleetOrAircraftToggle.Type
                    ? destUrl
                    : destUrl.Replace(Uri.EscapeDataString(Model.CurrentSelectedType), "");

                var command = new CommandCreatingRemoteFolder(baseUrlToCreate);

                int retryCount = 0;

                // Runs off the UI thread so the loop and the dialog do not freeze the form. Each
                // command execution and the dialog are marshalled back with Invoke.
                Task.Factory.StartNew(() =>
                {
                    while (true)
                    {
                        this.Invoke(() =>
                        {
                            Controller.Execute(command);
                        });

                        if (command.UrlCreated)
                        {
                            break;
                        }

                        // After 4 failed attempts a dialog asks the user what to do. Abort leaves
                        // without setting the destination, and Ignore leaves the loop but still
                        // sets it. Retry tries again; the counter stays at 4 or above, so every
                        // further failure shows the dialog again.
                        if (++retryCount >= 4)
                        {
                            var result = (DialogResult)Invoke(new Func<DialogResult>(() =>
                            {
                                return MessageBox.Show(this, "Unable to open url", "Warning",
                                    MessageBoxButtons.AbortRetryIgnore,
                                    MessageBoxIcon.Warning);
                            }));

                            if (result == DialogResult.Abort)
                            {
                                return;
                            }

                            if (result != DialogResult.Retry)
                            {
                                break;
                            }
                        }
                    }

                    // Runs on the pane's UI thread. A failure while reading proxy data or setting
                    // the URL is only logged.
                    explorerDoublePaneCurrent.Invoke(new Action(() =>
                    {

                        try
                        {
                            var proxyData = Core.ProxyHelper.GetAppProxyInfo(Model.ServerModel.CurrentProxy, destUrl);
                            // An empty or non-numeric port yields 0.
                            int.TryParse(proxyData.Port, out int port);

                            explorerDoublePaneCurrent.SetDestUrl(
                                destUrl,
                                Model.WebdavUserName,
                                Model.WebdavPassword,
                                Model.WebdavDomain,
                                proxyData.Server,
                                port,
                                proxyData.Login,
                                proxyData.Password);
                        }
                        catch (Exception ex)
                        {
                            AppLogger.Error(ex, "Error while tring to set destination url ");
                        }
                    }));

                });
            }
        }

        /// <summary>
        /// Shows the explorer tab without changing panes or URLs.
        /// </summary>
        public void FocusExplorerBrowsers()
        {
            pageSrcDestView.Select();
            tbCtrlScreens.SelectedIndex = 1;
        }
        #endregion Show / Hide Grids and Nav Buttons

        #region Aircraft / Fleet methods

        /// <summary>
        /// Returns the tail text of the combo. Right after DataSource is set, and before
        /// BindAircraftList assigns DisplayMember, the text is the row type name, so the TailNo
        /// column is read from the selected row instead. With no selected row this returns null.
        /// </summary>
        public string SelectedTailNumber()
        {
            if (cbTailNumbers.Text == "System.Data.DataRowView")
            {
                return (cbTailNumbers.SelectedItem as DataRowView)?["TailNo"].ToString();
            }

            return cbTailNumbers.Text;
        }

        /// <summary>
        /// Brings the controls in line with the model; nothing changes while a login is in
        /// progress. Later blocks override earlier ones, in this order: login state, publication
        /// mode, logged-out hiding, then an empty aircraft list.
        /// </summary>
        public void UpdateDisplay()
        {
            if (Model.LogOnInProgress)
            {
                return;
            }

            btnDashBoard.Enabled = Model.EnableDashboard;
            
            btnRepository.Enabled = Model.EnableRepository;
            btnUpdates.Enabled = Model.EnableStageUpdates;
            btnStatus.Enabled = Model.EnableStatus;
            btnNotifications.Enabled = Model.EnableNotifications;
            btnPreview.Enabled = Model.EnablePreview;
            launchWebsiteToolStripMenuItem.Enabled = true;

            // TailGroup and TypeGroup share one spot in the header, so these model flags decide
            // which list is shown.
            TailGroup.Visible = Model.ShowAircraftList;
            TypeGroup.Visible = Model.ShowTypeList; 
            LoggedInAs(Model.LoggedInUserName);

            if (Model.LoggedInUserName.Length > 0)
            {
                btnLogin.Text = "Logout";
                // Fleet and Type are enabled unless SingleAircraft is set, or when the matching
                // special library right is granted.
                rbFleet.Enabled = !Model.SingleAircraft || Model.SpecialLoginTableFleetLibRights;
                rbAircraft.Enabled = true;
                rbType.Enabled = !Model.SingleAircraft || Model.SpecialLoginTableTypeLibRights;
                rbFlight.Enabled = true;
                cbTailNumbers.Enabled = true;

                if (Model.FleetAircraft == FleetOrAircraftToggle.Fleet)
                {
                    lblMode.Text = "Fleet";
                }

                if (Model.FleetAircraft == FleetOrAircraftToggle.Aircraft)
                {
                    // "Y" marks publication mode, which relabels aircraft mode as Publications.
                    if (Model.IsPubFleet == "Y")
                    {
                        lblMode.Text = "Publications";
                    }
                    else
                    {
                        lblMode.Text = "Aircraft";
                    }
                }

                if (Model.FleetAircraft == FleetOrAircraftToggle.Type)
                {
                    lblMode.Text = "Type";
                }

                if (Model.FleetAircraft == FleetOrAircraftToggle.Flight)
                {
                    lblMode.Text = rbFlight.Text;
                }

                mobileDeviceSecurityToolStripMenuItem.Enabled = true;
            }
            else
            {
                mobileDeviceSecurityToolStripMenuItem.Enabled = false;
                btnLogin.Text = "Login";
                rbFleet.Enabled = false;
                rbAircraft.Enabled = false;
                rbType.Enabled = false;
                rbFlight.Enabled = false;
                cbTailNumbers.Enabled = false;
                lblMode.Text = "";
                TailGroup.Text = "Select Registration";
            }

            string entryVersion = Assembly.GetEntryAssembly().GetName().Version.ToString();

            // Publication mode hides all mode radios and renames the tail list and the release
            // button.
            if (Model.IsPubFleet == "Y")
            {
                Text = "OBDS Publication Manager v" + entryVersion;
                btnUpdates.Text = "Distribute";
                rbFleet.Visible = false;
                rbFlight.Visible = false;
                rbAircraft.Visible = false;
                rbType.Visible = false;
                TailGroup.Text = "Select Publication";
            }
            else
            {
                Text = "Console v" + entryVersion;
                btnUpdates.Text = "Approve\nand Release";
                // Same rule as the Enabled flags above.
                rbFleet.Visible = !Model.SingleAircraft || Model.SpecialLoginTableFleetLibRights;
                rbType.Visible = !Model.SingleAircraft || Model.SpecialLoginTableTypeLibRights;
                rbFlight.Visible = true;
                rbAircraft.Visible = true;
            }

            if (Model.LoggedInUserName.Length == 0)
            {
                // TailGroup.Visible was already set from the old flag above, so this change shows
                // on the next call.
                Model.ShowAircraftList = false;
                rbFleet.Visible = false;
                rbAircraft.Visible = false;
                rbType.Visible = false;
                rbFlight.Visible = false;
            }

            // Keeps the browser as wide as the tab and filling the space below its current top.
            BrowserMain.Width = pageBrowser.Size.Width;
            BrowserMain.Height = pageBrowser.Size.Height - BrowserMain.Location.Y;

            // Without aircraft, only the fleet radio can remain and status is disabled.
            // Publication mode also disables its document buttons and hides the list.
            if (!Model.AircraftList.Any())
            {
                rbAircraft.Visible = false;
                rbType.Visible = false;
                rbFlight.Visible = false;
                btnStatus.Enabled = false;

                if (Model.IsPubFleet == "Y")
                {
                    TailGroup.Visible = false;
                    btnRepository.Enabled = false;
                    btnPreview.Enabled = false;
                    btnUpdates.Enabled = false;
                }
            }
        }

        /// <summary>
        /// CheckedChanged fires both when a radio becomes checked and when it is cleared, so work
        /// is done only for the newly checked one. The view reloads only when a session exists, so
        /// the designer's checked state and pre-login changes run no commands.
        /// </summary>
        private void rbFleet_CheckedChanged(object sender, EventArgs e)
        {
            if (rbFleet.Checked)
            {
                lblMode.Text = "Fleet";
                RadioToggleButton(null);
                Model.FleetAircraft = FleetOrAircraftToggle.Fleet;
                Model.ShowAircraftList = false;
                Model.ShowTypeList = false;
                Model.EnableNotifications = true;

                if (Model.SessionID != 0 && !string.IsNullOrEmpty(Model.SessionKey))
                {
                    FleetOrAircraftTailChanged();
                }

                UpdateDisplay();
            }
        }

        private void rbAircraft_CheckedChanged(object sender, EventArgs e)
        {
            // Runs for both the checking and the clearing event, before the Checked test.
            lblMode.Text = "Aircraft";
            if (rbAircraft.Checked)
            {
                RadioToggleButton(null);
                Model.FleetAircraft = FleetOrAircraftToggle.Aircraft;
                Model.ShowAircraftList = true;
                Model.ShowTypeList = false;
                Model.EnableNotifications = true;

                if (Model.SessionID != 0 && !string.IsNullOrEmpty(Model.SessionKey))
                {
                    FleetOrAircraftTailChanged();
                }
                UpdateDisplay();
            }
        }

        /// <summary>
        /// Reloads the active view for the current mode. The status, preview and dashboard buttons
        /// map each mode to its own command, and the notifications button replays its click. Any
        /// other value, including null and the updates button, switches to the repository view. In
        /// aircraft or flight mode, the repository fallback refreshes the display and the selected
        /// registration before its command; the dashboard branch does this in every mode.
        /// </summary>
        public void FleetOrAircraftTailChanged()
        {
            if (LastSelectedButton == btnStatus)
            {
                RadioToggleButton(LastSelectedButton);

                if (Model.FleetAircraft == FleetOrAircraftToggle.Fleet)
                {

                    var command = new CommandShowFleetStatus();
                    Controller.Execute(command);
                }
                else if (Model.FleetAircraft == FleetOrAircraftToggle.Aircraft)
                {
                    CommandShowAircraftStatus command = new CommandShowAircraftStatus();
                    Controller.Execute(command);
                }
                else if (Model.FleetAircraft == FleetOrAircraftToggle.Type)
                {
                    CommandShowTypeStatus command = new CommandShowTypeStatus();
                    Controller.Execute(command);
                }
                else if (Model.FleetAircraft == FleetOrAircraftToggle.Flight)
                {
                    // Flight mode uses the aircraft status command.
                    CommandShowAircraftStatus command = new CommandShowAircraftStatus();
                    Controller.Execute(command);
                }

            }
            else if (LastSelectedButton == btnPreview)
            {
                RadioToggleButton(LastSelectedButton);

                if (Model.FleetAircraft == FleetOrAircraftToggle.Fleet)
                {
                    CommandShowFleetPreview command = new CommandShowFleetPreview();
                    Controller.Execute(command);
                }
                else if (Model.FleetAircraft == FleetOrAircraftToggle.Aircraft)
                {
                    CommandShowAircraftPreview command = new CommandShowAircraftPreview();
                    Controller.Execute(command);
                }
                else if (Model.FleetAircraft == FleetOrAircraftToggle.Type)
                {
                    CommandShowTypePreview command = new CommandShowTypePreview();
                    Controller.Execute(command);
                }
                else if (Model.FleetAircraft == FleetOrAircraftToggle.Flight)
                {
                    CommandShowFlightPreview command = new CommandShowFlightPreview();
                    Controller.Execute(command);
                }
            }
            else if (LastSelectedButton == btnDashBoard)
            {
                UpdateDisplay();
                GrabTheCurrentlySelectedAircraftRegistration();
                RadioToggleButton(LastSelectedButton);

                CommandShowDashboard command = new CommandShowDashboard();
                Controller.Execute(command);
            }
            else if (LastSelectedButton == btnNotifications)
            {
                btnNotifications_Click(this, EventArgs.Empty);
            }
            else
            {
                // Forces the repository view, so after this LastSelectedButton is btnRepository in
                // every fallback case.
                LastSelectedButton = btnRepository;
                RadioToggleButton(LastSelectedButton);

                if (Model.FleetAircraft == FleetOrAircraftToggle.Fleet)
                {
                    var command = new CommandShowFleetRepository();
                    Controller.Execute(command);
                }
                else if (Model.FleetAircraft == FleetOrAircraftToggle.Aircraft)
                {
                    UpdateDisplay();
                    GrabTheCurrentlySelectedAircraftRegistration();
                    var command = new CommandShowAircraftRepository();
                    Controller.Execute(command);
                }
                else if (Model.FleetAircraft == FleetOrAircraftToggle.Type)
                {
                    var command = new CommandShowTypeRepository();
                    Controller.Execute(command);
                }
                else if (Model.FleetAircraft == FleetOrAircraftToggle.Flight)
                {
                    UpdateDisplay();
                    GrabTheCurrentlySelectedAircraftRegistration();
                    var command = new CommandShowFlightRepository();
                    Controller.Execute(command);
                }
            }
        }

        /// <summary>
        /// Builds a two-column table from Model.AircraftList, skipping entries with fewer than two
        /// elements. It binds the table to the tail combo with the directory as value and the tail
        /// number as display text. The first row is selected before the members are set, which is
        /// why SelectedTailNumber handles row objects. The last step stores the selected tail
        /// number in the model.
        /// </summary>
        public void BindAircraftList()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("KUserdir", typeof(string));
            dt.Columns.Add("TailNo", typeof(string));
            foreach (string[] aircraft in Model.AircraftList)
            {
                if (aircraft.GetUpperBound(0) > 0)
                {
                    dt.Rows.Add();
                    dt.Rows[dt.Rows.Count - 1]["KUserdir"] = aircraft[0];
                    dt.Rows[dt.Rows.Count - 1]["TailNo"] = aircraft[1];
                }
            }

            this.cbTailNumbers.DataSource = dt;
            this.cbTailNumbers.Update();
            Application.DoEvents();

            if (cbTailNumbers.Items.Count > 0)
            {
                // Setting the index raises SelectedIndexChanged, which may reload a view when a
                // user is logged in.
                cbTailNumbers.SelectedIndex = 0;
            }

            cbTailNumbers.DisplayMember = "TailNo";
            cbTailNumbers.ValueMember = "KUserdir";
            cbTailNumbers.Refresh();
            Application.DoEvents();
            Model.CurrentSelectedTailNumber = SelectedTailNumber();
        }

        /// <summary>
        /// Lists the distinct, non-empty aircraft types from the third element of each entry,
        /// sorted, and binds them to the type combo. Entries with fewer than three elements or a
        /// blank type are left out. Anonymous objects compare by their Type value, so types B, A, B
        /// and blank give A and B. The model's current type becomes the first item, or empty when
        /// the list is empty.
        /// </summary>
        public void BindTypeList()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("Type", typeof(string));
            dt.DefaultView.Sort = "Type asc";

            var aircraftTypes = Model.AircraftList
                .Where(item => item.GetUpperBound(0) > 2)
                .Where(item => !string.IsNullOrEmpty(item[2]))
                .Select(item => new { Type = item[2] }).Distinct()
                .OrderBy(item => item.Type)
                .ToList();

            /* We are binding objects to the type list instead of a column to single out aircraft types that are blank,
                to prevent empty strings from being selected */
            this.cbTypes.DataSource = aircraftTypes;
            this.cbTypes.Update();
            Application.DoEvents();
            if (cbTypes.Items.Count > 0)
            {
                cbTypes.SelectedIndex = 0;
            }

            cbTypes.DisplayMember = "Type";
            cbTypes.ValueMember = "Type";
            cbTailNumbers.Refresh();
            Application.DoEvents();

            Model.CurrentSelectedType = (cbTypes.SelectedValue != null) ? cbTypes.SelectedValue.ToString() : string.Empty;
        }

        /// <summary>
        /// Shows the given name only while Model.LoggedInUserName is non-empty. The argument itself
        /// is not checked.
        /// </summary>
        public void LoggedInAs(string name)
        {
            if (Model.LoggedInUserName.Length > 0)
            {
                lblLoggedInAs.Text = "Logged in as: " + name;
            }
            else
            {
                lblLoggedInAs.Text = "";
            }
        }

        #endregion Aircraft / Fleet methods

        #region Upgrade / View Toggles

        /// <summary>
        /// Highlights the release button and runs the staging command for the current mode.
        /// FleetOrAircraftTailChanged has no branch for this button, so a later mode change sends
        /// it to the repository view.
        /// </summary>
        private void btnStageUpdates_Click(object sender, EventArgs e)
        {
            RadioToggleButton(btnUpdates);
            ToggleNavigationButtons(btnUpdates);
            
            if (Model.FleetAircraft == FleetOrAircraftToggle.Fleet)
            {
                var command = new CommandStageFleetUpdates();
                Controller.Execute(command);
            }
            else if (Model.FleetAircraft == FleetOrAircraftToggle.Aircraft)
            {
                var command = new CommandStageAircraftUpdates();
                Controller.Execute(command);
            }
            else if (Model.FleetAircraft == FleetOrAircraftToggle.Type)
            {
                var command = new CommandStageTypeUpdates();
                Controller.Execute(command);
            }
            else if( Model.FleetAircraft == FleetOrAircraftToggle.Flight)
            {
                var command = new CommandStageFlightUpdates();
                Controller.Execute(command);
            }
        }

        /// <summary>
        /// Fleet mode runs its repository command directly. The other modes go through
        /// OnAircraftOrTypeChanged, which reads the type selection and, with a logged-in user,
        /// reaches the repository branch of FleetOrAircraftTailChanged, since this button is now
        /// the last selected one.
        /// </summary>
        private void btnRepository_Click(object sender, EventArgs e)
        {
            RadioToggleButton(btnRepository);

            if (Model.FleetAircraft == FleetOrAircraftToggle.Fleet) 
            {
                var command = new CommandShowFleetRepository();
                Controller.Execute(command);
            }
            else if (Model.FleetAircraft == FleetOrAircraftToggle.Aircraft 
                || Model.FleetAircraft == FleetOrAircraftToggle.Type
                || Model.FleetAircraft == FleetOrAircraftToggle.Flight)
            {
                OnAircraftOrTypeChanged();
            }
            // Resizes the explorer panes to the page after the view switch.
            this.OnResize(EventArgs.Empty);
        }

        /// <summary>
        /// Flight mode falls into the else branch and uses the aircraft status command.
        /// </summary>
        private void btnStatus_Click(object sender, EventArgs e)
        {
            RadioToggleButton(btnStatus);
            ToggleNavigationButtons(btnStatus);

            VelbeRioCommand statusCommand = null;

            if (Model.FleetAircraft == FleetOrAircraftToggle.Fleet)
            {
                statusCommand = new CommandShowFleetStatus();
            }
            else if (Model.FleetAircraft == FleetOrAircraftToggle.Type)
            {
                statusCommand = new CommandShowTypeStatus();
            }
            else
            {
                statusCommand = new CommandShowAircraftStatus();
            }

            Controller.Execute(statusCommand);
        }

        private void btnNotifications_Click(object sender, EventArgs e)
        {
            RadioToggleButton(btnNotifications);
            ToggleNavigationButtons(btnNotifications);

            var command = new CommandShowNotifications();
            Controller.Execute(command);
        }


        /// <summary>
        /// Paints the last selected button with the colours of the active mode radio, so the
        /// highlight shows the mode. A mode outside the four gets lime on black, and nothing
        /// happens when no button is selected.
        /// </summary>
        public void SetRadioToggleColors()
        {
            if (LastSelectedButton != null)
            {
                if (Model.FleetAircraft == FleetOrAircraftToggle.Aircraft)
                {
                    LastSelectedButton.BackColor = rbAircraft.BackColor;
                    LastSelectedButton.ForeColor = rbAircraft.ForeColor;
                }
                else if (Model.FleetAircraft == FleetOrAircraftToggle.Fleet)
                {
                    LastSelectedButton.BackColor = rbFleet.BackColor;
                    LastSelectedButton.ForeColor = rbFleet.ForeColor;
                }
                else if (Model.FleetAircraft == FleetOrAircraftToggle.Type)
                {
                    LastSelectedButton.BackColor = rbType.BackColor;
                    LastSelectedButton.ForeColor = rbType.ForeColor;
                }
                else if (Model.FleetAircraft == FleetOrAircraftToggle.Flight)
                {
                    LastSelectedButton.BackColor = rbFlight.BackColor;
                    LastSelectedButton.ForeColor = rbFlight.ForeColor;
                }
                else
                {
                    LastSelectedButton.BackColor = System.Drawing.Color.Lime;
                    LastSelectedButton.ForeColor = System.Drawing.Color.Black;
                }
            }
        }

        /// <summary>
        /// Resets every navigation button and the login button to silver with default text colour,
        /// then repaints the last selected one. A null argument keeps the previous selection and
        /// only refreshes its colours; the mode radios use this after a mode change.
        /// </summary>
        public void RadioToggleButton(Button clickedButton)
        {

            if (clickedButton != null)
            {
                LastSelectedButton = clickedButton;
            }

            this.btnDashBoard.BackColor = System.Drawing.Color.Silver;
            this.btnRepository.BackColor = System.Drawing.Color.Silver;
            this.btnUpdates.BackColor = System.Drawing.Color.Silver;
            this.btnStatus.BackColor = System.Drawing.Color.Silver;
            this.btnNotifications.BackColor = System.Drawing.Color.Silver;
            this.btnPreview.BackColor = System.Drawing.Color.Silver;
            this.btnLogin.BackColor = System.Drawing.Color.Silver;
            this.btnDashBoard.ForeColor = System.Drawing.SystemColors.WindowText;
            this.btnRepository.ForeColor = System.Drawing.SystemColors.WindowText;
            this.btnUpdates.ForeColor = System.Drawing.SystemColors.WindowText;
            this.btnStatus.ForeColor = System.Drawing.SystemColors.WindowText;
            this.btnNotifications.ForeColor = System.Drawing.SystemColors.WindowText;
            this.btnPreview.ForeColor = System.Drawing.SystemColors.WindowText;
            this.btnLogin.ForeColor = System.Drawing.SystemColors.WindowText;

            SetRadioToggleColors();

            panel2.Refresh();
        }
        #endregion Upgrade / View Toggles

        private void ToggleNavigationButtons(Button clickedButton)
        {

        }

        #region Menu Items
        /// <summary>
        /// The settings dialog can change model flags, so the display is refreshed afterwards.
        /// </summary>
        private void setupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CommandSetup command = new CommandSetup();
            Controller.Execute(command);
            UpdateDisplay();
        }

        private void mnuAbout_Click(object sender, EventArgs e)
        {
            var command = new CommandAbout();
            Controller.Execute(command);
        }
        #endregion Menu Items

        /// <summary>
        /// Copies the selected registration into the model, reloads the active view when someone is
        /// logged in, then refreshes the controls. Nothing happens while a login is in progress.
        /// </summary>
        private void cbTailNumbers_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (Model.LogOnInProgress)
            {
                return;
            }
            GrabTheCurrentlySelectedAircraftRegistration();
            if (Model.LoggedInUserName.Length > 0)
            {
                FleetOrAircraftTailChanged();
            }
            UpdateDisplay();
        }

        private void cbTypes_SelectedIndexChanged(object sender, EventArgs e)
        {
            OnAircraftOrTypeChanged();
        }

        /// <summary>
        /// Shared by the type selection and the repository button. It reads the type, not the
        /// registration.
        /// </summary>
        private void OnAircraftOrTypeChanged()
        {
            if (Model.LogOnInProgress)
            {
                return;
            }
            GrabTheCurrentlySelectedType();
            if (Model.LoggedInUserName.Length > 0)
            {
                FleetOrAircraftTailChanged();
            }
            UpdateDisplay();
        }

        /// <summary>
        /// A null SelectedValue leaves the previous type in the model.
        /// </summary>
        public void GrabTheCurrentlySelectedType()
        {
            if (cbTypes.SelectedValue != null)
            {
                Model.CurrentSelectedType = cbTypes.SelectedValue.ToString();
            }
        }

        /// <summary>
        /// The combo value is the directory column, and the matching entry's second element becomes
        /// the tail number. No value gives an empty directory, and no match leaves the previous
        /// tail number in place.
        /// </summary>
        public void GrabTheCurrentlySelectedAircraftRegistration()
        {
            Model.CurrentSelectedKUserDir = (cbTailNumbers.SelectedValue != null) ? cbTailNumbers.SelectedValue.ToString() : "";
            foreach (string[] aircraft in Model.AircraftList)
            {
                if (aircraft.GetUpperBound(0) > 0)
                {
                    if (aircraft[0] == Model.CurrentSelectedKUserDir)
                    {
                        Model.CurrentSelectedTailNumber = aircraft[1];
                        break;
                    }
                }
            }
        }

        public void SetTailNumbers(string tailNumber)
        {
            Model.CurrentSelectedTailNumber = tailNumber;
        }


        /// <summary>
        /// Logs out a logged-in user before closing, then saves the geometry unless the window is
        /// minimized. A minimized close therefore keeps the last saved normal or maximized
        /// geometry. The fifth field of GeometryToString is the window state.
        /// </summary>
        private void RenneVikGroundView_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (Model.LoggedInUserName.Length > 0)
            {
                var command = new CommandLogout();
                Controller.Execute(command);
            }

            if (GeometryToString(this).Split('|')[4] != "Minimized")
            {
                Settings.Default.WindowGeometry = GeometryToString(this);
                Settings.Default.Save();
            }
        }

        private void browserMain_Resize(object sender, EventArgs e)
        {
            this.Refresh();
        }

        /// <summary>
        /// Restores a "X|Y|W|H|State" string. The normal state checks location and size against the
        /// screens before applying them. Maximized restores the location alone, so the window
        /// maximizes on the screen holding that point. Minimized or any other state changes
        /// nothing. Fewer than five fields, or non-numbers in the location, throw from the index or
        /// from int.Parse.
        /// </summary>
        public static void GeometryFromString(string thisWindowGeometry, Form formIn)
        {
            if (string.IsNullOrEmpty(thisWindowGeometry)) return; //Safety catch


            string[] bits = thisWindowGeometry.Split('|');

            string formWindowState = bits[4];

            Point formLocation = new Point(int.Parse(bits[0]), int.Parse(bits[1]));     //Location

            if (formWindowState == FormWindowState.Normal.ToString())
            {

                Size formSize = new Size(int.Parse(bits[2]), int.Parse(bits[3]));       //Size

                // Both helpers return true when the geometry fits. With a
                // good size but an off-screen location, only the size is restored and the start
                // position stays centred.
                bool locationIsOk = GeometryLocationIsOk(formLocation, formSize);  //safety
                bool sizeIsOk = GeometrySizeIsOk(formSize);

                if (locationIsOk && sizeIsOk)
                {
                    formIn.Location = formLocation;
                    formIn.Size = formSize;
                    formIn.StartPosition = FormStartPosition.Manual;                                //Window state
                    formIn.WindowState = FormWindowState.Normal;
                }
                else if (sizeIsOk)
                {
                    formIn.Size = formSize;
                }

            }
            else if (formWindowState == FormWindowState.Maximized.ToString())
            {

                formIn.Location = formLocation;
                formIn.StartPosition = FormStartPosition.Manual;                                    //Window state
                formIn.WindowState = FormWindowState.Maximized;

            }
        }

        /// <summary>
        /// Combines all screens into one bounding rectangle and requires the window to lie inside
        /// it. Two 1920x1080 screens side by side give X from 0 to 3840, so a 1000-wide window at X
        /// 3000 ends at 4000 and fails. The box also covers gaps between screens of different
        /// sizes, so a location in such a gap passes.
        /// </summary>
        static private bool GeometryLocationIsOk(Point loc, Size size)
        {
            // Caters for multiple screens

            //Calculate the bounds of all the combined screens
            int minX = Int32.MaxValue, minY = Int32.MaxValue;
            int maxX = Int32.MinValue, maxY = Int32.MinValue;

            foreach (Screen scr in Screen.AllScreens)
            {
                Rectangle rect = scr.Bounds;
                minX = Math.Min(minX, rect.X);
                minY = Math.Min(minY, rect.Y);
                maxX = Math.Max(maxX, rect.Right);
                maxY = Math.Max(maxY, rect.Bottom);
            }

            //Test if window location is out of bounds
            if (loc.X < minX || loc.Y < minY) return false;                     // Window left top is too far left or top.
            if (loc.X + size.Width > maxX) return false; // Window right is further right than the combined screens' right edge
            if (loc.Y + size.Height > maxY) return false; // Window bottom is further down than the combined screens' bottom edge

            return true;
        }

        /// <summary>
        /// Compares only against the primary screen's working area, even when the window sits on
        /// another screen.
        /// </summary>
        static private bool GeometrySizeIsOk(Size size)
        {
            //Test if window size is out of bounds
            if (size.Height > Screen.PrimaryScreen.WorkingArea.Height) return false;
            if (size.Width > Screen.PrimaryScreen.WorkingArea.Width) return false;

            return true;
        }

        /// <summary>
        /// Produces "X|Y|W|H|State", for example "100|50|1200|800|Normal". The state is the enum
        /// name, which GeometryFromString compares against.
        /// </summary>
        public static string GeometryToString(Form mainForm)
        {
            return (mainForm.Location.X + "|" + mainForm.Location.Y + "|" + mainForm.Size.Width +
                        "|" + mainForm.Size.Height + "|" + mainForm.WindowState);
        }

        /// <summary>
        /// Forces an immediate full repaint after a resize finishes.
        /// </summary>
        void OnFormResizeEnd()
        {
            Invalidate();
            Update();
        }

        /// <summary>
        /// Hooks window messages to repaint once a drag-resize ends, and when the system menu
        /// maximizes or restores the window. Every message still reaches base.WndProc afterwards.
        /// </summary>
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            if (m.Msg == 0x0214 /*WM_SIZING*/)
                inSizing = true;
            if (m.Msg == 0x0232 /*WM_EXITSIZEMOVE*/ && inSizing)
            {
                OnFormResizeEnd();
                inSizing = false;
            }

            // 0x112 is WM_SYSCOMMAND. The WParam values are the system command codes named in the
            // comments.
            if (m.Msg == 0x112 && m.WParam == new IntPtr(61488)) // SC_MAXIMIZE
            {
                OnFormResizeEnd();
                inSizing = false;
            }
            else if (m.Msg == 0x112 && m.WParam == new IntPtr(61728)) // SC_RESTORE
            {
                OnFormResizeEnd();
                inSizing = false;
            }

            base.WndProc(ref m);
        }

        #region Form Init and Events
        /// <summary>
        /// Sets type mode, shows the type list and reloads the view without the session check used
        /// by the fleet and aircraft handlers. UpdateDisplay then writes the mode label for a
        /// logged-in user.
        /// </summary>
        private void rbType_CheckedChanged(object sender, EventArgs e)
        {
            if (rbType.Checked)
            {
                lblMode.Text = "Fleet";
                RadioToggleButton(null);
                Model.FleetAircraft = FleetOrAircraftToggle.Type;
                Model.ShowAircraftList = false;
                Model.ShowTypeList = true;
                Model.EnableNotifications = true;

                FleetOrAircraftTailChanged();
                UpdateDisplay();
            }
        }

        /// <summary>
        /// Flight mode reuses the tail list. The label is set for both the checking and the
        /// clearing event, and UpdateDisplay then shows rbFlight's text for a logged-in user.
        /// </summary>
        private void rbFlight_CheckedChanged(object sender, EventArgs e)
        {
            lblMode.Text = "Flight";
            if (rbFlight.Checked)
            {
                RadioToggleButton(null);
                Model.FleetAircraft = FleetOrAircraftToggle.Flight;
                Model.ShowAircraftList = true;
                Model.EnableNotifications = true;
                Model.ShowTypeList = false;
                FleetOrAircraftTailChanged();
                UpdateDisplay();
            }
        }
        #endregion

        #region Upgrade / View Toggles

        /// <summary>
        /// Runs the preview command that matches the current mode. FleetOrAircraftTailChanged uses
        /// the same mapping while preview is active.
        /// </summary>
        private void btnPreview_Click(object sender, EventArgs e)
        {
            RadioToggleButton(btnPreview);
            ToggleNavigationButtons(btnPreview);

            if (Model.FleetAircraft == FleetOrAircraftToggle.Fleet)
            {
                CommandShowFleetPreview command = new CommandShowFleetPreview();
                Controller.Execute(command);
            }
            else if (Model.FleetAircraft == FleetOrAircraftToggle.Aircraft)
            {
                CommandShowAircraftPreview command = new CommandShowAircraftPreview();
                Controller.Execute(command);
            }
            else if (Model.FleetAircraft == FleetOrAircraftToggle.Type)
            {
                CommandShowTypePreview command = new CommandShowTypePreview();
                Controller.Execute(command);
            }
            else if (Model.FleetAircraft == FleetOrAircraftToggle.Flight)
            {
                CommandShowFlightPreview command = new CommandShowFlightPreview();
                Controller.Execute(command);
            }
        }

        #endregion Preview



        /// <summary>
        /// Each of these menu items only hands a new command to the controller.
        /// </summary>
        private void launchMFBToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CommandLaunchMFB command = new CommandLaunchMFB();
            Controller.Execute(command);
        }

        private void supportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CommandSupport command = new CommandSupport();
            Controller.Execute(command);
        }

        private void helpToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CommandHelp command = new CommandHelp();
            Controller.Execute(command);
        }

        /// <summary>
        /// Keeps the browser as wide as the page, with its height filling the space below its top.
        /// </summary>
        private void pageBrowser_SizeChanged(object sender, EventArgs e)
        {
           
            BrowserMain.Width = pageBrowser.Size.Width;
            BrowserMain.Height = pageBrowser.Size.Height - BrowserMain.Location.Y;
        }

        /// <summary>
        /// Back is blocked on pages whose URL contains genStatus, on the notification root pages
        /// and on the status root page. In the updates view it goes to a page from the recorded
        /// queue; elsewhere it uses the browser history. The visible and hidden branches perform
        /// the same steps.
        /// </summary>
        private void cmdBack_Click(object sender, EventArgs e)
        {
            if (BrowserMain.Visible)
            {
                if (BrowserMain.Source.AbsoluteUri.IndexOf("genStatus") != -1)
                {
                    return;
                }
            }
            else
            {
                if (BrowserMain.Source.AbsoluteUri.IndexOf("genStatus") != -1)
                {
                    return;
                }
            }
            if (LastSelectedButton == btnUpdates && updatesBrowserHistory.Any())
            {
                // Dequeue takes the earliest recorded URL. When the navigation completes, that URL
                // is queued again at the end, so a queue of A, B becomes B, A.
                string url = updatesBrowserHistory.Dequeue();
                BrowserMain.CoreWebView2.Navigate(url);
                return;
            }
            if (LastSelectedButton == btnNotifications)
            {
                if (BrowserMain.Visible)
                {
                    if (BrowserMain.Source.AbsoluteUri.IndexOf("GroundConsoleMultiUsageButton") != -1)
                        return;
                    if ( BrowserMain.Source.AbsoluteUri.IndexOf("ExtraFeatures/ConfigurationMenu.aspx") != -1)
                        return;
                }
                else 
                {
                    if (BrowserMain.Source.AbsoluteUri.IndexOf("GroundConsoleMultiUsageButton") != -1)
                            return; 
                }
            }

            // NavigationCompleted updates IsRootStatusPage while the status view is active.
            if (LastSelectedButton == btnStatus && IsRootStatusPage)
            {
                return;
            }

           
            if (BrowserMain.Visible)
            {
                if (BrowserMain.CanGoBack)
                {
                    BrowserMain.GoBack();
                }
                if (BrowserMain.CanFocus && !BrowserMain.IsDisposed && BrowserMain.CoreWebView2 != null)
                {
                    BrowserMain.Focus();
                }
            }
            else
            {
                if (BrowserMain.CanGoBack)
                {
                    BrowserMain.GoBack();
                }
                if (BrowserMain.CanFocus && !BrowserMain.IsDisposed && BrowserMain.CoreWebView2 != null)
                {
                    BrowserMain.Focus();
                }
            }
        }

        /// <summary>
        /// Mirrors Back. In the updates view it dequeues from the same queue, so Back and Forward
        /// both move to the oldest recorded page; otherwise it uses the browser history.
        /// </summary>
        private void cmdForward_Click(object sender, EventArgs e)
        {
            if (BrowserMain.Visible)
            {
                if (LastSelectedButton == btnUpdates)
                {
                    if (updatesBrowserHistory.Any())
                    {
                        string url = updatesBrowserHistory.Dequeue();
                        BrowserMain.CoreWebView2.Navigate(url);
                    }
                }
                else
                {
                    if (BrowserMain.CanGoForward)
                    {
                        BrowserMain.GoForward();
                    }
                    if (BrowserMain.CanFocus)
                    {
                        BrowserMain.Focus();
                    }
                }
            }
            else
            {
                if (BrowserMain.CanGoForward)
                {
                    BrowserMain.GoForward();
                }
                if (BrowserMain.CanFocus)
                {
                    BrowserMain.Focus();
                }
            }
        }

        /// <summary>
        /// Sizes every explorer pane to the tab page and places the browser 20 px below the page
        /// top, with matching width and height.
        /// </summary>
        private void RenneVikGroundView_Resize(object sender, EventArgs e)
        {
            foreach (var srcDestView in pageSrcDestView.Controls)
            {
                ((Control)srcDestView).Size = pageSrcDestView.Size;
            }

            BrowserMain.Top = pageBrowser.Top + 20;
            BrowserMain.Left = pageBrowser.Left;
            BrowserMain.Width = pageBrowser.Width;
            BrowserMain.Height = pageBrowser.Height - 20;
        }

        private void launchWebsiteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var command = new CommandLaunchWebsite();
            Controller.Execute(command);
        }

        private void rightsProtectionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var command = new CommandLaunchDrm();
            Controller.Execute(command);
        }

        /// <summary>
        /// Hides each pane's local side unless dual-pane view is on. Every child of pageSrcDestView
        /// must be an ExplorerDoublePane for the cast in the loop.
        /// </summary>
        public void SetDualPaneView()
        {
            foreach (ExplorerDoublePane explorerPane in pageSrcDestView.Controls)
            {
                explorerPane.SetViewStyleHideLocal(!Model.bShowDualPane);
            }
        }

        #region Menu Buttons
        /// <summary>
        /// The dashboard is the same in all modes, so it runs one command.
        /// </summary>
        private void btnDashBoard_Click(object sender, EventArgs e)
        {
            RadioToggleButton(btnDashBoard);
            ToggleNavigationButtons(btnDashBoard);
            
            CommandShowDashboard command = new CommandShowDashboard();
            Controller.Execute(command);
        }
        #endregion
        /// <summary>
        /// The designer timer ticks every second. It shows UTC time as year/month/day hour:minute
        /// followed by " Z", so the text changes once a minute.
        /// </summary>
        private void tmrClock_Tick(object sender, EventArgs e)
        {
            mnuClock.Text = DateTime.UtcNow.ToString("yyyy/MM/dd HH:mm") + " Z";
        }

        /// <summary>
        /// Clears the navigation selection so no button is highlighted, then shows a fixed page in
        /// the browser tab. A later view reload falls back to the repository view.
        /// </summary>
        private void mobileDeviceSecurityToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LastSelectedButton = null; 
            RadioToggleButton(null);

            ShowWebBrowser(@"https://m3.maas360.com/emc/");
        }

        /// <summary>
        /// Shared by both refresh buttons. It reloads the aircraft list through the model, ignores
        /// the returned message, and rebinds both combos, which resets each to its first item.
        /// </summary>
        private void Refresh_Click(object sender, EventArgs e)
        {
            string message;
            this.Model.UpdateAircraftTailNumbers(out message);
            this.BindAircraftList();
            this.BindTypeList();
        }

        private void BrowserMain_Navigated(object sender, WebBrowserNavigatedEventArgs e)
        {
            if (e.Url.ToString().Equals("about:blank"))
            {
                return;
            }

            if (LastSelectedButton == btnUpdates && !updatesBrowserHistory.Contains(e.Url.ToString()))
            {
                updatesBrowserHistory.Enqueue(e.Url.ToString());
            }

            if (LastSelectedButton == btnStatus)
            {
                IsRootStatusPage = e.Url.AbsoluteUri.IndexOf("/MonitorStatus/MonitorStatus.aspx") > -1 && e.Url.AbsoluteUri.IndexOf("sortByDevice=1") == -1;
            }
        }

        /// <summary>
        /// Hooked up in InitializeAsync. about:blank, which ShowWebBrowser uses to clear the page,
        /// is ignored. In the updates and notifications views each new URL is queued once. In the
        /// status view the root flag is set: ".../MonitorStatus/MonitorStatus.aspx" counts as root,
        /// and the same page with sortByDevice=1 does not.
        /// </summary>
        private void BrowserMain_NavigationCompleted(object sender, CoreWebView2NavigationCompletedEventArgs e)
        {
            if (BrowserMain.Source.ToString().Equals("about:blank"))
            {
                return;
            }

            if (LastSelectedButton == btnUpdates || LastSelectedButton == btnNotifications)
            {
                if (!updatesBrowserHistory.Contains(BrowserMain.Source.ToString()))
                {
                    updatesBrowserHistory.Enqueue(BrowserMain.Source.ToString());
                }
            }

            if (LastSelectedButton == btnStatus)
            {
                IsRootStatusPage = BrowserMain.Source.AbsoluteUri.IndexOf("/MonitorStatus/MonitorStatus.aspx") > -1 &&
                                   BrowserMain.Source.AbsoluteUri.IndexOf("sortByDevice=1") == -1;
            }
        }

        /// <summary>
        /// Load fires from Show in the constructor. Because this handler is async void, the
        /// constructor can continue into login before the browser core is ready.
        /// </summary>
        private async void RenneVikGroundView_Load(object sender, EventArgs e)
        {
            await InitializeAsync();
        }

        /// <summary>
        /// Creates a default WebView2 environment, attaches it to BrowserMain, and only then
        /// subscribes to NavigationCompleted, because CoreWebView2 is null until
        /// EnsureCoreWebView2Async finishes.
        /// </summary>
        async Task InitializeAsync()
        {
            CoreWebView2Environment env = await CoreWebView2Environment.CreateAsync();
            await BrowserMain.EnsureCoreWebView2Async(env);

            BrowserMain.CoreWebView2.NavigationCompleted += BrowserMain_NavigationCompleted;
        }
        #region Long Object

        /// <summary>
        /// The session command may raise this event on another thread, so the handler first
        /// re-invokes itself on the UI thread. It then calls the login button handler, which logs
        /// out because a user is still logged in. That handler awaits browser cleanup, so the
        /// message box can appear before the logout command runs.
        /// </summary>
        private void ObjSessionControl_SessionExpired(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                Invoke((MethodInvoker)(() =>
                    {
                        ObjSessionControl_SessionExpired(sender, e);
                    }));
                return;
            }

            btnLogin_Click(this, EventArgs.Empty);

            MessageBox.Show("Current session expired. Please log in again.",
                "Session expired",
                MessageBoxButtons.OK,
                MessageBoxIcon.Information);
        }

        #endregion
    }
}
