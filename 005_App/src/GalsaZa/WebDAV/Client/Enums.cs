using System;

namespace GalsaZa.WebDAV.Client
{
    /// <summary>
    /// Lock scope. The names are read from and written to the lockscope XML element.
    /// </summary>
    public enum LockScope
    {
        Exclusive,
        Shared
    }

    /// <summary>
    /// Type of a hierarchy item. Folder is the default value: a successfully listed item of the
    /// default type loses its trailing slash (DavResponse).
    /// </summary>
    public enum ItemType
    {
        Folder,
        File,
        VersionHistory
    }

    /// <summary>
    /// WebDAV features supported by the server (OPTIONS reply).
    /// </summary>
    [Flags]
    public enum Features
    {
        Class1 = 1,
        Class2 = 2,
        VersionControl = 4,
        CheckoutInPlace = 8,
        VersionHistory = 16,
        Update = 32,
        ResumableUpload = 64,
        ResumableDownload = 128
    }

    /// <summary>
    /// Type of change of an item in a synchronization report.
    /// </summary>
    public enum Change
    {
        Changed,
        Deleted
    }

    /// <summary>
    /// Error resolution chosen by a WebDavError event handler.
    /// </summary>
    public enum WebDavErrorEventResult
    {
        Fail,
        Retry,
        Ignore
    }

    /// <summary>
    /// Handles an error event; the sender is the session.
    /// </summary>
    public delegate void WebDavErrorEventHandler(object sender, WebDavErrorEventArgs e);

    /// <summary>
    /// Handles a message event; the sender is the session.
    /// </summary>
    public delegate void WebDavMessageEventHandler(object sender, WebDavMessageEventArgs e);
}
