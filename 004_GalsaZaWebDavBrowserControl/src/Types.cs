using System;
using System.Threading.Tasks;

namespace GalsaZa.WebDav.BrowserControl
{
    /// <summary>
    /// Direction of a transfer.
    /// </summary>
    internal enum TransferType
    {
        Upload,
        Download
    }

    /// <summary>
    /// State of a transfer in the queue. Waiting is queued; Connecting, Downloading, Uploading and
    /// Finishing are running; Paused and Error are stopped.
    /// </summary>
    internal enum TransferStatus
    {
        Waiting,
        Connecting,
        Downloading,
        Uploading,
        Finishing,
        Paused,
        Error
    }

    /// <summary>
    /// Refreshes a pane after a transfer.
    /// </summary>
    public delegate void EmptyDelegate();

    /// <summary>
    /// Runs the download of one queued transfer.
    /// </summary>
    internal delegate Task DownloadDelegate(Guid transferId);

    /// <summary>
    /// Helpers of the WebDAV browser.
    /// </summary>
    internal static class DeltaVBrowser
    {
        /// <summary>
        /// URL with its escapes decoded, for display.
        /// </summary>
        public static string DecodeUrl(string url) => url == null ? null : Uri.UnescapeDataString(url);
    }
}
