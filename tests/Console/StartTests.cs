using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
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
            string home = Path.Combine(Path.GetTempPath(), "console-start-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(home);
            var info = new ProcessStartInfo("mono", "Console.exe -user pilot")
            {
                WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory,
                UseShellExecute = false,
            };
            info.EnvironmentVariables["HOME"] = home;

            string windows = "";
            using (var console = Process.Start(info))
            {
                try
                {
                    for (int i = 0; i < 120 && !(windows.Contains("\"Console v1.0.0.0\"") && windows.Contains("\"Login\"")); i++)
                    {
                        Thread.Sleep(500);
                        windows = Run("xwininfo", "-root -tree");
                    }
                }
                finally
                {
                    console.Kill();
                    Directory.Delete(home, true);
                }
            }

            Assert.Contains("\"Console v1.0.0.0\"", windows);
            Assert.Contains("\"Login\"", windows);
            Assert.DoesNotContain("ADVANCED INSTALLER WARNING!", windows);
        }

        private static string Run(string file, string arguments)
        {
            using (var p = Process.Start(new ProcessStartInfo(file, arguments) { UseShellExecute = false, RedirectStandardOutput = true }))
            {
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return output;
            }
        }
    }
}
