using System;
using System.Runtime.InteropServices;

namespace GalsaZa.WebDav.BrowserControl
{
    /// <summary>
    /// Win32 identifiers
    /// </summary>
    internal class Win32
    {
        /// <summary>
        /// Extracts icon from file
        /// </summary>
        [DllImport("shell32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr ExtractIconEx(
            string filePath,
            int iconIndex,
            out IntPtr phiconLarge,
            out IntPtr phiconSmall,
            uint numIcons
            );

        /// <summary>
        /// Destroy created icon (WinAPI call)
        /// </summary>
        /// <param name="handle">Icon handle</param>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern bool DestroyIcon(IntPtr handle);
    }
}
