using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Microsoft.Win32;

namespace FrontEnd.Tests.Console
{
    /// <summary>
    /// The docsportal stand-in (stubs/docsportal/server.py) on a free localhost port, with Console's
    /// three server names (HKCU Software\ZENSAREX\VelbeRio) pointed at it. On Dispose the server
    /// stops and the key's values are put back as they were. Use as IClassFixture&lt;DocsPortalFixture&gt;.
    /// </summary>
    public class DocsPortalFixture : IDisposable
    {
        private static readonly string[] Names = { "PrimaryServerDomainName", "WebDavServerDomainName", "PreviewServerDomainName" };
        private readonly ConsoleRegistryKey _key = new ConsoleRegistryKey();
        private readonly Process _server;
        private readonly string _var;

        public int Port { get; }
        public string Host => "localhost:" + Port;
        /// <summary>The stand-in as HTTP proxy: brings the fixed host names (*.docsportal.example) to it.</summary>
        public string ProxyUrl => "http://localhost:" + Port;
        public string LogPath => Path.Combine(_var, "log");
        public string Log => File.Exists(LogPath) ? File.ReadAllText(LogPath) : "";

        public DocsPortalFixture() : this(null) { }

        protected DocsPortalFixture(string extraArguments)
        {
            string root = AppDomain.CurrentDomain.BaseDirectory;
            // Walks up the parent directories from the test binaries until one holds the server
            // script; that directory becomes the server's working directory.
            while (!File.Exists(Path.Combine(root, "stubs", "docsportal", "server.py")))
                root = Path.GetDirectoryName(root.TrimEnd(Path.DirectorySeparatorChar));
            // Port 0 lets the operating system pick a free port; the listener is stopped so the
            // server can bind that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            _var = Path.Combine(Path.GetTempPath(), "docsportal-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(_var);
            _server = Process.Start(new ProcessStartInfo("python3",
                $"stubs/docsportal/server.py {Port} --var {_var} --log {LogPath} {extraArguments}")
                { WorkingDirectory = root, UseShellExecute = false });
            // Polls up to 100 times at 100 ms, about 10 seconds in all.
            for (int i = 0; i < 100 && !Log.Contains("listening"); i++)
                Thread.Sleep(100);
            if (!Log.Contains("listening"))
                throw new InvalidOperationException("docsportal stand-in did not start on port " + Port);

            using (var key = Registry.CurrentUser.CreateSubKey(ConsoleRegistryKey.SubKey))
            {
                foreach (var name in Names)
                    key.SetValue(name, Host);
            }
        }

        public void Dispose()
        {
            _key.Dispose();
            if (!_server.HasExited)
                _server.Kill();
            _server.WaitForExit();
            _server.Dispose();
            Directory.Delete(_var, true);
        }
    }
}
