using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace FrontEnd.Tests.Console
{
    /// <summary>
    /// Console.exe started as the README starts it (http_proxy brings the fixed host names to the
    /// stand-in), with this process's HOME, so the fixture's server names apply; or (<see cref="OwnHome"/>)
    /// with a HOME of its own (also its TMPDIR, so its logs go to HOME/ConsoleLogs), pointed at the
    /// stand-in if there is one, the stubs/bin stand-ins on PATH and, if asked, an X display of its own. It is driven over X (xdotool: windows by title,
    /// keys, clicks; X window names through xwininfo) and watched through the stand-in's log (the
    /// lines written since it started, or after a mark). Disposing kills it (and its display, HOME).
    /// </summary>
    internal sealed class ConsoleRun : IDisposable
    {
        private readonly DocsPortalFixture _portal;
        private readonly int _logStart;
        private readonly string _display;
        private readonly Process _xvfb;
        private Process _console;
        private int _mark;

        /// <summary>HOME of its own, or null for this process's.</summary>
        public string Home { get; }

        public ConsoleRun(DocsPortalFixture portal, string arguments, bool throughProxy = true) : this(portal, false, false)
        {
            Start(arguments, null, throughProxy);
        }

        private ConsoleRun(DocsPortalFixture portal, bool ownHome, bool ownDisplay)
        {
            _portal = portal;
            _mark = _logStart = portal?.Log.Length ?? 0;
            if (ownDisplay)
            {
                int n = Enumerable.Range(70, 30).First(i => !File.Exists("/tmp/.X" + i + "-lock"));
                _display = ":" + n;
                _xvfb = Process.Start(new ProcessStartInfo("Xvfb", _display + " -screen 0 1280x1024x24") { UseShellExecute = false, RedirectStandardError = true });
                for (int i = 0; i < 50 && !File.Exists("/tmp/.X11-unix/X" + n); i++)
                    Thread.Sleep(100);
            }
            if (!ownHome)
                return;
            Home = Path.Combine(Path.GetTempPath(), "console-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Home);
            if (portal != null)
                Run("bash", $"{Root}/stubs/docsportal/point-console.sh {portal.Port}");
        }

        /// <summary>Not started yet, with its own HOME (and display of 1280x1024, the window's designed size).</summary>
        public static ConsoleRun OwnHome(DocsPortalFixture portal, bool ownDisplay) => new ConsoleRun(portal, true, ownDisplay);

        internal static string Root => Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../.."));

        /// <summary>Starts Console.exe with the arguments and, given a text, waits for the stand-in's log to show it.</summary>
        public void Start(string arguments, string until = null, bool throughProxy = true)
        {
            _console = Process.Start(Info("mono", "Console.exe " + arguments, throughProxy));
            if (until != null)
                Assert.True(Logged(until, 60), "not logged: " + until);
        }

        private ProcessStartInfo Info(string file, string arguments, bool throughProxy = true)
        {
            var info = new ProcessStartInfo(file, arguments) { WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory, UseShellExecute = false };
            info.EnvironmentVariables["MONO_IOMAP"] = "all";
            info.EnvironmentVariables.Remove("http_proxy");
            if (_portal != null && throughProxy)
            {
                info.EnvironmentVariables["http_proxy"] = _portal.ProxyUrl;
                info.EnvironmentVariables["no_proxy"] = "localhost";
            }
            if (_display != null)
                info.EnvironmentVariables["DISPLAY"] = _display;
            if (Home != null)
            {
                info.EnvironmentVariables["HOME"] = Home;
                info.EnvironmentVariables["PATH"] = Root + "/stubs/bin:" + Environment.GetEnvironmentVariable("PATH");
                info.EnvironmentVariables["STUBS_LOG"] = Path.Combine(Home, "stubs.log");
                info.EnvironmentVariables["TMPDIR"] = Home;
            }
            return info;
        }

        /// <summary>Runs a program in Console's environment and returns its output.</summary>
        public string Run(string file, string arguments)
        {
            var info = Info(file, arguments);
            info.RedirectStandardOutput = true;
            using (var p = Process.Start(info))
            {
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return output;
            }
        }

        /// <summary>Waits for a visible window whose title matches the pattern; a moment more for its focus.</summary>
        public string Window(string titlePattern)
        {
            string id = "";
            Wait(() => (id = Run("xdotool", $"search --onlyvisible --name \"^{titlePattern}$\"").Trim()).Length > 0, "window " + titlePattern);
            Thread.Sleep(500);
            return id.Split('\n')[0];
        }

        public void Type(string text) => Run("xdotool", $"type --delay 20 \"{text}\"");

        public void Key(string keys) => Run("xdotool", "key " + keys);

        public void Click(string titlePattern) => Run("xdotool", $"mousemove --window {Window(titlePattern)} 8 8 click 1");

        /// <summary>The X window tree (xwininfo); given a text, waits (up to the seconds) for the tree to hold it.</summary>
        public string Windows(string until = "", int seconds = 10)
        {
            string tree = "";
            Until(() => (tree = Run("xwininfo", "-root -tree")).Contains(until), seconds);
            return tree;
        }

        /// <summary>Clicks the X window of that name (a button's text), at an offset from its top left or at its centre.</summary>
        public void ClickWindow(string name, int? dx = null, int? dy = null)
        {
            Match m = Match.Empty;
            Wait(() => (m = Regex.Match(Windows(), "\"[^\"]*" + Regex.Escape(name) + "\": \\([^)]*\\)\\s+(\\d+)x(\\d+)\\S*\\s+\\+(-?\\d+)\\+(-?\\d+)")).Success, "window " + name);
            // Lets a wait dialog of the previous step close first.
            Thread.Sleep(1000);
            int[] v = Enumerable.Range(1, 4).Select(g => int.Parse(m.Groups[g].Value)).ToArray();
            Run("xdotool", $"mousemove {v[2] + (dx ?? v[0] / 2)} {v[3] + (dy ?? v[1] / 2)} click 1");
        }

        public string NewLog => _portal.Log.Substring(_logStart);

        /// <summary>Waits for a new log line matching the pattern and returns its match.</summary>
        public Match Log(string pattern)
        {
            Match match = Match.Empty;
            Wait(() => (match = Regex.Match(NewLog, pattern)).Success, "log " + pattern);
            return match;
        }

        /// <summary>Waits until the stand-in's log, after the last mark, holds the text; then marks its end.</summary>
        public bool Logged(string text, int seconds = 15)
        {
            int at = -1;
            if (!Until(() => (at = _portal.Log.IndexOf(text, _mark, StringComparison.Ordinal)) >= 0, seconds))
                return false;
            _mark = at + text.Length;
            return true;
        }

        internal static bool Until(Func<bool> done, int seconds)
        {
            for (int i = 0; i < seconds * 10; i++, Thread.Sleep(100))
                if (done())
                    return true;
            return done();
        }

        private static void Wait(Func<bool> done, string what) => Assert.True(Until(done, 60), "timed out waiting for " + what);

        public void Dispose()
        {
            if (_console != null)
            {
                if (!_console.HasExited)
                    _console.Kill();
                _console.WaitForExit();
                _console.Dispose();
            }
            if (_xvfb != null)
                Run("kill", _xvfb.Id.ToString());
            if (Home != null)
                Directory.Delete(Home, true);
        }
    }
}
