/*
 * Runs Console's settings dialog and processing-animation dialog inside the test process and
 * checks what they leave behind. Each instance takes a snapshot of the console registry key when
 * it is built and restores it in Dispose. Because xUnit creates a new instance for every test,
 * values written by one test don't leak into the next. The settings test sets the controls and
 * clicks OK from the Shown handler, since ShowDialog blocks until the dialog closes. It then reads
 * the stored values back through ConsoleRegistry and ProxyHelper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using VelbeRio.Core;
using VelbeRio.Dialogs;
using VelbeRio.Model;
using Xunit;

namespace FrontEnd.Tests.Console
{
    /// <summary>
    /// Settings dialog. The registry values of the console key are put back
    /// after each test.
    /// </summary>
    public class DialogsTests : IDisposable
    {
        private readonly ConsoleRegistryKey _key = new ConsoleRegistryKey();

        public void Dispose() => _key.Dispose();

        /// <summary>
        /// Searches nested containers too. Single throws if the name is missing or appears twice,
        /// which fails the test.
        /// </summary>
        private static T Find<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true).Single();
        }

        [Fact]
        public void Settings_OK_StoresWhatStartAndLoginReadBack()
        {
            var dlg = new DlgSettings();
            dlg.Shown += (s, e) =>
            {
                Find<CheckBox>(dlg, "chkDualPane").Checked = false;
                Find<ComboBox>(dlg, "cbStartupView").SelectedItem = StartupViewEnum.Preview;
                Find<CheckBox>(dlg, "chkLogEnabled").Checked = true;
                Find<RadioButton>(dlg, "rbProxyCustom").Checked = true;
                Find<TextBox>(dlg, "txtProxyServer").Text = "http://proxy.test";
                Find<TextBox>(dlg, "txtProxyPort").Text = "3128";
                // Padded with spaces because the assertion below expects the saved value to be
                // trimmed.
                Find<TextBox>(dlg, "txtFleetFolder").Text = " /tmp/fleet/ ";
                Find<ComboBox>(dlg, "cbPrimaryServer").Text = "localhost:8443";
                Find<Button>(dlg, "btnOK").PerformClick();
            };

            var result = dlg.ShowDialog(null, "/tmp/", "/tmp/f/", "/tmp/a/", "/tmp/t/", "/tmp/fl/", new AppProxy(), true,
                StartupViewEnum.Automatic, false, "p.example", "w.example", "v.example", new List<string[]>());

            var registry = new ConsoleRegistry();
            Assert.Equal(DialogResult.OK, result);
            Assert.False(dlg.ShowDualPane);
            Assert.NotEqual("DoublePane", registry.GetValue("DualPaneView"));
            Assert.Equal((int)StartupViewEnum.Preview, int.Parse(registry.GetValue("StartupView").ToString()));
            Assert.True(registry.TryGetValue<bool>("LogEnabled"));
            Assert.Equal("/tmp/fleet/", registry.GetValue("localFleetFolder"));
            // This field is not edited, so the value passed to ShowDialog should come back
            // unchanged.
            Assert.Equal("/tmp/a/", registry.GetValue("localAircraftFolder"));
            Assert.Equal("localhost:8443", registry.GetValue("PrimaryServerDomainName"));
            Assert.Equal("w.example", dlg.WebDavServerDomainName);

            var proxy = ProxyHelper.LoadFromReg();
            Assert.Equal(ProxyType.Custom, proxy.ProxyType);
            Assert.Equal("http://proxy.test:3128", proxy.ServerUrl);
            Assert.Equal(proxy.ServerUrl, dlg.CurrentProxy.ServerUrl);
        }

        [Fact]
        public void ProcessingAnimation_LongerThanTenSecondsClosesItselfAfterThem()
        {
            var dlg = new DlgProcessingAnimation("Logout", "Closing all connections...", 11);
            // Ends the test if the dialog does not close by itself.
            var guard = new Timer { Interval = 20000 };
            guard.Tick += (s, e) => dlg.Close();
            guard.Start();
            var watch = System.Diagnostics.Stopwatch.StartNew();
            dlg.ShowView();
            guard.Stop();
            // Eleven seconds are requested, so the dialog should close between 10 and 15 seconds,
            // well before the 20-second guard fires.
            Assert.InRange(watch.Elapsed.TotalSeconds, 10, 15);
        }
    }
}
