using Xunit;

namespace FrontEnd.Tests.Console
{
    public class StartTests
    {
        /// <summary>
        /// Console.exe as started by hand (fresh profile): Program.Main, the view's version check,
        /// the main window and the login dialog on top of it. The windows are read off the X
        /// display the tests run on (xwininfo).
        /// </summary>
        [Fact]
        public void Start_ShowsTheMainWindowAndTheLoginDialog()
        {
            string windows;
            using (var console = ConsoleRun.OwnHome(null, ownDisplay: false))
            {
                console.Start("-user pilot");
                console.Windows("\"Console v1.0.0.0\"", 60);
                windows = console.Windows("\"Login\"", 60);
            }

            Assert.Contains("\"Console v1.0.0.0\"", windows);
            Assert.Contains("\"Login\"", windows);
            Assert.DoesNotContain("ADVANCED INSTALLER WARNING!", windows);
        }
    }
}
