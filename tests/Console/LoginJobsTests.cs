using System.IO;
using System.Linq;
using System.Threading;
using Microsoft.Win32;
using OtpNet;
using Xunit;

namespace FrontEnd.Tests.Console
{
    /// <summary>
    /// Login and session jobs of Console.exe against the docsportal stand-in (accounts in its data.json).
    /// </summary>
    public class LoginJobsTests : IClassFixture<DocsPortalFixture>
    {
        private readonly DocsPortalFixture _portal;

        public LoginJobsTests(DocsPortalFixture portal)
        {
            _portal = portal;
        }

        /// <summary>Also the JSON tail list: -aircraft finds its row there.</summary>
        [Fact]
        public void Start_WithUserPasswordAndAircraft_OpensThatAircraftInAKeptSession()
        {
            using (var console = new ConsoleRun(_portal, "-user ACMEFLEET -password fleet-pass -aircraft ACME002"))
            {
                console.Log(@"login ok ACMEFLEET \(fleet\)");
                console.Log(@"tail list ACMEFLEET: 3 \(json\)");
                string id = console.Log(@"session (\d+) created for ACMEFLEET").Groups[1].Value;
                console.Log($"keep-alive {id}: OK");
                console.Log($@"Dashboard/index\.aspx\?u=ACMEFLEET&CurrentACKuser=ACME002&.*SessionID={id}&.*Session=valid");
            }
        }

        /// <summary>The retried login reports its success: the start page opens.</summary>
        [Fact]
        public void Login_WrongPasswordShowsTheErrorAndTheRetryOpensTheStartPage()
        {
            using (var console = new ConsoleRun(_portal, "-user ACMEFLEET"))
            {
                console.Window("User Name:");
                console.Type("wrong-pass");
                console.Key("Return");
                console.Log("bad password for ACMEFLEET");
                console.Window(@"Login error\.");
                console.Key("Return");
                console.Window("User Name:");
                console.Type("fleet-pass");
                console.Key("Return");
                string id = console.Log(@"session (\d+) created for ACMEFLEET").Groups[1].Value;
                console.Log($@"Dashboard/index\.aspx\?u=ACMEFLEET&.*SessionID={id}&");
            }
        }

        /// <summary>An empty user name (none stored from a last login) is sent and refused by the server.</summary>
        [Fact]
        public void Login_EmptyUserNameIsRefused()
        {
            using (var key = Registry.CurrentUser.CreateSubKey(ConsoleRegistryKey.SubKey))
                key.SetValue("LastUserID", "");
            using (var console = new ConsoleRun(_portal, ""))
            {
                console.Window("User Name:");
                console.Key("Tab");
                console.Type("fleet-pass");
                console.Key("Return");
                console.Log("unknown user ''");
                console.Window(@"Login error\.");
            }
        }

        /// <summary>The login reply's second shape: a list of linked accounts; the chosen one logs in as an external login, without two-factor.</summary>
        [Fact]
        public void LinkedAccounts_TheChosenAccountLogsIn()
        {
            using (var console = new ConsoleRun(_portal, "-user crew -password crew-pass"))
            {
                console.Log("linked crew: 2 accounts");
                console.Window("Choose account");
                console.Key("Down");
                console.Key("Return");
                console.Log(@"login ok NORDFLEET \(fleet, external\)");
                console.Log("session \\d+ created for NORDFLEET");
                Assert.DoesNotContain("2FA NORDFLEET", console.NewLog);
            }
        }

        /// <summary>Also the HTML tail list: -aircraft finds its row there.</summary>
        [Fact]
        public void TwoFactor_TheAuthenticatorsCodeLogsIn()
        {
            using (var console = new ConsoleRun(_portal, "-user NORDFLEET -password nord-pass -aircraft NORD002"))
            {
                console.Window("Two-factor authentication");
                console.Type(new Totp(Base32Encoding.ToBytes("JBSWY3DPEHPK3PXP")).ComputeTotp());
                console.Key("Return");
                console.Log("2FA NORDFLEET: code ok");
                console.Log(@"tail list NORDFLEET: 2 \(html\)");
                console.Log(@"OpenVD\.aspx\?kuserdir=NORD002&Library=aircraft&");
            }
        }

        /// <summary>The new key goes to the server with the code; a code that doesn't match it is refused.</summary>
        [Fact]
        public void TwoFactorSetup_SendsTheNewKeyWithTheCode()
        {
            using (var console = new ConsoleRun(_portal, "-user NORD001 -password nord-tail"))
            {
                console.Window("Two-factor authentication setup");
                console.Type("000000");
                console.Key("Return");
                console.Log("2FA setup NORD001: wrong code");
                console.Window(@"Login error\.");
            }
        }

        [Fact]
        public void MicrosoftSignIn_LogsInTheAccountsFleet()
        {
            using (var console = new ConsoleRun(_portal, ""))
            {
                console.Click("Sign in with a Microsoft Entra ID");
                console.Window("Sign in to your account");
                console.Type("pilot@acme.example");
                console.Key("Return");
                console.Log(@"login ok ACMEFLEET \(fleet, external\)");
                console.Log("session \\d+ created for ACMEFLEET");
            }
        }

        [Fact]
        public void Logout_ClosesTheSession()
        {
            using (var console = new ConsoleRun(_portal, "-user ACMEFLEET -password fleet-pass"))
            {
                string id = console.Log(@"session (\d+) created for ACMEFLEET").Groups[1].Value;
                console.Log("Dashboard/index\\.aspx");
                console.Click("Logout");
                console.Log($"close session {id}: closed");
                console.Window("Login");
            }
        }
    }

    public class ProxyBoxTests : IClassFixture<DocsPortalFixture>
    {
        private readonly DocsPortalFixture _portal;

        public ProxyBoxTests(DocsPortalFixture portal)
        {
            _portal = portal;
        }

        /// <summary>
        /// With a proxy set in Settings the login dialog shows the box, checked; the login, the
        /// session and the start page then go through the proxy (the fixture puts the values back).
        /// </summary>
        [Fact]
        public void ProxyBox_LoginAndStartPageGoThroughTheProxy()
        {
            using (var key = Registry.CurrentUser.CreateSubKey(ConsoleRegistryKey.SubKey))
            {
                key.SetValue("UseProxy", "Y");
                key.SetValue("localProxyServer", "http://localhost");
                key.SetValue("localProxyPort", _portal.Port.ToString());
                key.DeleteValue("UseProxyForLogin", false);
                foreach (var name in new[] { "PrimaryServerDomainName", "WebDavServerDomainName", "PreviewServerDomainName" })
                    key.SetValue(name, "aspx.docsportal.example");
            }
            using (var console = new ConsoleRun(_portal, "-user ACMEFLEET", throughProxy: false))
            {
                console.Window("Login using the PROXY server");
                console.Window("User Name:");
                console.Type("fleet-pass");
                console.Key("Return");
                console.Log("CONNECT aspx.docsportal.example:443 -> 200");
                console.Log(@"aspx\.docsportal\.example/web_console_redirect/Account/DesktopConsoleAuthenticate.* login ok ACMEFLEET");
                console.Log(@"aspx\.docsportal\.example/Dashboard/index\.aspx\?u=ACMEFLEET&.*Session=valid");
            }
        }
    }

    public class SessionExpiryTests : IClassFixture<SessionExpiryTests.ShortIdlePortal>
    {
        public class ShortIdlePortal : DocsPortalFixture
        {
            public ShortIdlePortal() : base("--idle 3") { }
        }

        private readonly DocsPortalFixture _portal;

        public SessionExpiryTests(ShortIdlePortal portal)
        {
            _portal = portal;
        }

        /// <summary>The keep-alive (every 10 s) finds the session expired: message, logout, session closed.</summary>
        [Fact]
        public void KeepAlive_ExpiredSessionLogsOut()
        {
            using (var console = new ConsoleRun(_portal, "-user ACMEFLEET -password fleet-pass"))
            {
                string id = console.Log(@"session (\d+) created for ACMEFLEET").Groups[1].Value;
                console.Log($"keep-alive {id}: OK");
                console.Log($"keep-alive {id}: Failure");
                console.Window("Session expired");
                console.Key("Return");
                console.Log($"close session {id}: closed");
                console.Window("Login");
            }
        }

        /// <summary>Site Administration once the session has expired: the refused sign-in keeps the anonymous address.</summary>
        [Fact]
        public void SiteAdministration_ExpiredSessionKeepsTheAnonymousAddress()
        {
            using (var console = ConsoleRun.OwnHome(_portal, ownDisplay: true))
            {
                string values = Path.Combine(console.Home, ".mono/registry/CurrentUser/software/zensarex/velberio/values.xml");
                File.WriteAllText(values, File.ReadAllText(values).Replace("</values>", "<value name=\"LogEnabled\" type=\"string\">True</value></values>"));
                console.Start("-user ACMEFLEET -password fleet-pass");
                string id = console.Log(@"session (\d+) created for ACMEFLEET").Groups[1].Value;
                console.Log($"keep-alive {id}: OK");
                console.ClickWindow("menuStrip1", 38, 16);
                // Past the idle time of 3 s, before the next keep-alive (10 s).
                Thread.Sleep(3500);
                console.ClickWindow("menuStrip1", 108, 65);
                console.Log(@"DesktopAuthenticate ACMEFLEET refused \(session\)");
                // Mono starts no browser for the address (Known limits).
                console.Window("Error");
                // Console's log (its name follows the NLog.config beside the exe).
                string log = string.Concat(Directory.GetFiles(Path.Combine(console.Home, "ConsoleLogs"), "Console*.log").Select(File.ReadAllText));
                Assert.Contains("Calling url: https://console.docsportal.example/Ralsaro/Login", log);
                Assert.DoesNotContain("Account/DesktopLogin?", log);
            }
        }
    }
}
