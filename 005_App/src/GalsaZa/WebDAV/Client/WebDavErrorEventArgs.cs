using System;
using GalsaZa.WebDAV.Client.Exceptions;

namespace GalsaZa.WebDAV.Client
{

    /// <summary>
    /// Represents event arguments for an error event.
    /// </summary>
    public class WebDavErrorEventArgs : EventArgs
    {

        /// <summary>
        /// The exception that has occurred.
        /// </summary>
        public WebDavException Exception;

        /// <summary>
        /// The error resolution chosen by the event handler.
        /// </summary>
        public WebDavErrorEventResult Result;
    }
}
