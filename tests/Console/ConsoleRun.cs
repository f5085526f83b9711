using System;
using System.Diagnostics;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace FrontEnd.Tests.Console
{
    /// <summary>
    /// Console.exe started as the README starts it (http_proxy brings the fixed host names to the
    /// stand-in), with this process's HOME, so the fixture's server names apply. It is driven over
    /// the X display the tests run on (xdotool: windows by title, keys, clicks) and watched through
    /// the stand-in's log (the lines written since it started). Disposing kills it.
    /// </summary>
    internal sealed class ConsoleRun : IDisposable
    {
        private readonly Process _console;
        private readonly DocsPortalFixture _portal;
        private readonly int _logStart;

        public ConsoleRun(DocsPortalFixture portal, string arguments, bool throughProxy = true)
        {
            _portal = portal;
            _logStart = portal.Log.Length;
            var info = new ProcessStartInfo("mono", "Console.exe " + arguments)
            {
                WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory,
                UseShellExecute = false,
            };
            info.EnvironmentVariables["MONO_IOMAP"] = "all";
            info.EnvironmentVariables.Remove("http_proxy");
            if (throughProxy)
            {
                info.EnvironmentVariables["http_proxy"] = portal.ProxyUrl;
                info.EnvironmentVariables["no_proxy"] = "localhost";
            }
            _console = Process.Start(info);
        }

        /// <summary>Waits for a visible window whose title matches the pattern; a moment more for its focus.</summary>
        public string Window(string titlePattern)
        {
            string id = "";
            Until(() => (id = Xdotool($"search --onlyvisible --name \"^{titlePattern}$\"").Trim()).Length > 0, "window " + titlePattern);
            Thread.Sleep(500);
            return id.Split('\n')[0];
        }

        public void Type(string text) => Xdotool($"type --delay 20 \"{text}\"");

        public void Key(string keys) => Xdotool("key " + keys);

        public void Click(string titlePattern) => Xdotool($"mousemove --window {Window(titlePattern)} 8 8 click 1");

        public string NewLog => _portal.Log.Substring(_logStart);

        /// <summary>Waits for a new log line matching the pattern and returns its match.</summary>
        public Match Log(string pattern)
        {
            Match match = Match.Empty;
            Until(() => (match = Regex.Match(NewLog, pattern)).Success, "log " + pattern);
            return match;
        }

        private static void Until(Func<bool> done, string what)
        {
            for (int i = 0; i < 600 && !done(); i++)
                Thread.Sleep(100);
            Assert.True(done(), "timed out waiting for " + what);
        }

        private static string Xdotool(string arguments)
        {
            using (var p = Process.Start(new ProcessStartInfo("xdotool", arguments) { UseShellExecute = false, RedirectStandardOutput = true }))
            {
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return output;
            }
        }

        public void Dispose()
        {
            if (!_console.HasExited)
                _console.Kill();
            _console.WaitForExit();
            _console.Dispose();
        }
    }
}
