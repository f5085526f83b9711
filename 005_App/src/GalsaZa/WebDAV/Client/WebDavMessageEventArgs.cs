using System;
using GalsaZa.WebDAV.Client.Logger;

namespace GalsaZa.WebDAV.Client
{

    /// <summary>
    /// Represents event arguments for a message event.
    /// </summary>
    public class WebDavMessageEventArgs : EventArgs
    {

        /// <summary>
        /// Specifies the log level of the message.
        /// </summary>
        public LogLevel LogLevel;

        /// <summary>
        /// The message text.
        /// </summary>
        public string Message;
    }
}
