// Stand-in for the Microsoft.Web.WebView2.Core objects behind the WebView2 control (see WebView2.cs):
// only the members the suite calls.
using System;
using System.IO;
using System.Threading.Tasks;
using WebView2Control = Microsoft.Web.WebView2.WinForms.WebView2;

namespace Microsoft.Web.WebView2.Core
{
    public class CoreWebView2
    {
        private readonly WebView2Control view;

        internal CoreWebView2(WebView2Control view, CoreWebView2Environment environment)
        {
            this.view = view;
            Environment = environment;
        }

        public CoreWebView2Environment Environment { get; }
        public CoreWebView2Profile Profile { get; } = new CoreWebView2Profile();
        public event EventHandler<CoreWebView2NavigationCompletedEventArgs> NavigationCompleted;

        public void Navigate(string uri) => view.Navigate(new CoreWebView2WebResourceRequest(uri, "GET", null, null), true);
        public void NavigateWithWebResourceRequest(CoreWebView2WebResourceRequest request) => view.Navigate(request, true);
        internal void OnNavigationCompleted(CoreWebView2NavigationCompletedEventArgs e) => NavigationCompleted?.Invoke(this, e);
    }

    public class CoreWebView2Environment
    {
        /// <summary>
        /// Ignores the executable folder, user data folder and options, and returns a new
        /// environment at once. The WebView2 library's CreateAsync uses these to find the runtime
        /// and the profile data.
        /// </summary>
        public static Task<CoreWebView2Environment> CreateAsync(string browserExecutableFolder = null, string userDataFolder = null, object options = null)
            => Task.FromResult(new CoreWebView2Environment());

        public CoreWebView2WebResourceRequest CreateWebResourceRequest(string uri, string method, Stream postData, string headers)
        {
            byte[] content = null;
            if (postData != null)
            {
                var copy = new MemoryStream();
                postData.CopyTo(copy);
                content = copy.ToArray();
            }
            return new CoreWebView2WebResourceRequest(uri, method, content, headers);
        }
    }

    public class CoreWebView2WebResourceRequest
    {
        internal CoreWebView2WebResourceRequest(string uri, string method, byte[] content, string headers)
        {
            Uri = uri;
            Method = method;
            Content = content;
            Headers = headers;
        }

        internal string Uri { get; }
        internal string Method { get; }
        internal byte[] Content { get; }
        internal string Headers { get; }
    }

    /// <summary>The stand-in keeps no cookies or cache, so there is nothing to clear.</summary>
    public class CoreWebView2Profile
    {
        /// <summary>
        /// This stub always returns an empty path. The real profile reports its folder on disk.
        /// </summary>
        public string ProfilePath => string.Empty;
        public Task ClearBrowsingDataAsync() => Task.FromResult(0);
    }

    public class CoreWebView2NavigationCompletedEventArgs : EventArgs
    {
    }
}
