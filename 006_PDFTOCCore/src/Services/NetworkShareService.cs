/*
 * Opens an authenticated session to a Windows server through WNetAddConnection2 and returns an
 * IDisposable whose Dispose closes it. Access builds the \\server\IPC$ name and the user name,
 * connects, and on a credential conflict drops the existing session and tries once more. Any other
 * non-zero result becomes a Win32Exception.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace PDFTOCCore.Services
{
    /// <summary>
    /// Opens an authenticated session to a Windows file server (\\server\IPC$) with the given
    /// domain credentials and closes it on Dispose (mpr.dll, Windows only).
    /// </summary>
    public sealed class NetworkShareService : IDisposable
    {
        private const int RESOURCETYPE_ANY = 0;
        /// <summary>
        /// Returned when a session to the same server is already open under other credentials.
        /// </summary>
        private const int ERROR_SESSION_CREDENTIAL_CONFLICT = 1219;

        private readonly string _remoteName;

        private NetworkShareService(string remoteName)
        {
            _remoteName = remoteName;
        }

        public static IDisposable Access(string remoteComputerName, string domainName, string userName, string password)
        {
            // The NetResource has no local name, so no drive letter is mapped; the connection only
            // authenticates to the server.
            var remoteName = $@"\\{remoteComputerName}\IPC$";
            var resource = new NetResource { dwType = RESOURCETYPE_ANY, lpRemoteName = remoteName };
            // An empty or null domain sends the bare user name; otherwise "CORP" and "alice" give
            // "CORP\alice".
            var user = string.IsNullOrEmpty(domainName) ? userName : $@"{domainName}\{userName}";

            int result = WNetAddConnection2(resource, password, user, 0);
            if (result == ERROR_SESSION_CREDENTIAL_CONFLICT)
            {
                // A session with other credentials is already open: cancel it and retry once.
                WNetCancelConnection2(remoteName, 0, true);
                result = WNetAddConnection2(resource, password, user, 0);
            }
            // A non-zero value is a Win32 error code, and Win32Exception turns it into the system
            // message for that code.
            if (result != 0)
            {
                throw new Win32Exception(result, $"Can't connect to {remoteName} as {user}");
            }
            return new NetworkShareService(remoteName);
        }

        public void Dispose()
        {
            // force is true, so the connection closes even with open files or handles on it.
            WNetCancelConnection2(_remoteName, 0, true);
        }

        [DllImport("mpr.dll", CharSet = CharSet.Unicode)]
        private static extern int WNetAddConnection2(NetResource netResource, string password, string username, int flags);

        [DllImport("mpr.dll", CharSet = CharSet.Unicode)]
        private static extern int WNetCancelConnection2(string name, int flags, bool force);

        /// <summary>
        /// A class rather than a struct is passed by reference, giving the pointer
        /// WNetAddConnection2 expects; the field order must match the native NETRESOURCE layout.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private class NetResource
        {
            public int dwScope;
            public int dwType;
            public int dwDisplayType;
            public int dwUsage;
            public string lpLocalName;
            public string lpRemoteName;
            public string lpComment;
            public string lpProvider;
        }
    }
}
