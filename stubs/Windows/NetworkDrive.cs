// Stand-in for aejw.Network.NetworkDrive (mpr.dll WNetAddConnection2/WNetCancelConnection2), which only
// Windows has. It keeps the table of mapped drive letters and shares of this process: mapping takes a
// letter (or none, for a plain share connection), unmapping gives it back. Nothing is mounted, so the
// operating system's drive list does not show the letters.
using System;
using System.Collections.Generic;

namespace aejw.Network
{
    public class NetworkDrive
    {
        private static readonly Dictionary<string, string> Mapped = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public string LocalDrive { get; set; }
        public string ShareName { get; set; }
        public bool Force { get; set; }
        public bool Persistent { get; set; }
        public bool PromptForCredentials { get; set; }
        public bool SaveCredentials { get; set; }

        private string Key => string.IsNullOrEmpty(LocalDrive) ? ShareName : LocalDrive.TrimEnd('\\');

        public void MapDrive(string username, string password)
        {
            if (string.IsNullOrEmpty(ShareName))
                throw new ArgumentException("No share name given.");
            lock (Mapped)
            {
                if (Mapped.TryGetValue(Key, out var share) && !Force && share != ShareName)
                    throw new InvalidOperationException($"{Key} is already connected to {share}.");
                Mapped[Key] = ShareName;
            }
        }

        public void UnMapDrive()
        {
            lock (Mapped)
            {
                if (!Mapped.Remove(Key))
                    throw new InvalidOperationException($"{Key} is not connected.");
            }
        }
    }
}
