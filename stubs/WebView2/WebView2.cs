// Stand-in for the WinForms WebView2 browser control (Microsoft.Web.WebView2.WinForms), whose Edge
// runtime is Windows-only. Only the members the suite calls. It fetches the page (GET, or POST with the
// given body and headers; through the proxy that the program puts in HTTP_proxy, as the browser does),
// shows the returned text in a read-only text box, keeps back/forward history and raises
// CoreWebView2.NavigationCompleted.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Web.WebView2.Core;

namespace Microsoft.Web.WebView2.WinForms
{
    public class WebView2 : Panel, ISupportInitialize
    {
        private readonly TextBox text = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill };
        private readonly List<CoreWebView2WebResourceRequest> history = new List<CoreWebView2WebResourceRequest>();
        private int current = -1;

        public WebView2()
        {
            // Its own font: the host's (Console's tab control, 2.25 pt) would be inherited.
            text.Font = new Font(FontFamily.GenericSansSerif, 9F);
            Controls.Add(text);
        }

        /// <summary>Mono leaves a docked text box one line high when the control is hosted late.</summary>
        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            text.Bounds = ClientRectangle;
        }

        /// <summary>
        /// AllowExternalDrop and CreationProperties are only stored and nothing here reads them.
        /// The real control uses them for drag and drop and to create its environment.
        /// </summary>
        public bool AllowExternalDrop { get; set; }
        public object CreationProperties { get; set; }
        public Color DefaultBackgroundColor { get => text.BackColor; set => text.BackColor = value; }
        /// <summary>
        /// Stored but never applied to the text box. The real control zooms the page by this
        /// factor.
        /// </summary>
        public double ZoomFactor { get; set; } = 1D;
        public CoreWebView2 CoreWebView2 { get; private set; }

        public Uri Source
        {
            get => current < 0 ? null : new Uri(history[current].Uri);
            set => Navigate(new CoreWebView2WebResourceRequest(value.AbsoluteUri, "GET", null, null), true);
        }

        public bool CanGoBack => current > 0;
        public bool CanGoForward => current < history.Count - 1;
        public void GoBack() { if (CanGoBack) Navigate(history[--current], false); }
        public void GoForward() { if (CanGoForward) Navigate(history[++current], false); }

        public Task EnsureCoreWebView2Async(CoreWebView2Environment environment = null)
        {
            if (CoreWebView2 == null)
                CoreWebView2 = new CoreWebView2(this, environment ?? new CoreWebView2Environment());
            return Task.FromResult(0);
        }

        internal async void Navigate(CoreWebView2WebResourceRequest request, bool record)
        {
            EnsureCoreWebView2Async();
            if (record)
            {
                history.RemoveRange(current + 1, history.Count - current - 1);
                history.Add(request);
                current = history.Count - 1;
            }
            string page;
            try { page = await Task.Run(() => Fetch(request)); }
            catch (Exception ex) { page = request.Uri + Environment.NewLine + ex.Message; }
            if (IsDisposed)
                return;
            text.Text = page.Replace("\r\n", "\n").Replace("\n", Environment.NewLine);
            // Raised after a failed fetch too, with the error text shown as the page. These args
            // carry no IsSuccess flag, unlike the library's, so handlers can't tell a failure
            // apart.
            CoreWebView2.OnNavigationCompleted(new CoreWebView2NavigationCompletedEventArgs());
        }

        private static string Fetch(CoreWebView2WebResourceRequest request)
        {
            var uri = new Uri(request.Uri);
            if (uri.IsFile)
                return File.ReadAllText(uri.LocalPath);
            if (uri.Scheme == "about")
                return string.Empty;
            var web = (HttpWebRequest)WebRequest.Create(uri);
            web.Method = request.Method;
            string proxy = Environment.GetEnvironmentVariable("HTTP_proxy");
            if (!string.IsNullOrEmpty(proxy))
                web.Proxy = new WebProxy(proxy, true);
            foreach (var line in (request.Headers ?? string.Empty).Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries))
            {
                int colon = line.IndexOf(':');
                if (colon > 0)
                {
                    string name = line.Substring(0, colon).Trim(), value = line.Substring(colon + 1).Trim();
                    if (name.Equals("Content-Type", StringComparison.OrdinalIgnoreCase)) web.ContentType = value;
                    else web.Headers[name] = value;
                }
            }
            if (request.Content != null)
            {
                using (var body = web.GetRequestStream())
                    body.Write(request.Content, 0, request.Content.Length);
            }
            HttpWebResponse response;
            try { response = (HttpWebResponse)web.GetResponse(); }
            catch (WebException ex) when (ex.Response != null) { response = (HttpWebResponse)ex.Response; }
            using (response)
            using (var reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                return reader.ReadToEnd();
        }

        public void BeginInit() { }
        public void EndInit() { }
    }
}
