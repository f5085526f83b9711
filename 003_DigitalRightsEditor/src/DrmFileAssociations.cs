using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Win32;
using NLog;

namespace DigitalRightsEditor
{
    /// <summary>
    /// Makes .drm files open in this program (HKCU\Software\Classes: extension, ProgId,
    /// description, icon and open command). Runs before the message loop, so it only logs its
    /// errors. Outside Windows the registry is emulated and the shell is not told.
    /// </summary>
    public static class DrmFileAssociations
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();

        public static void EnsureAssociationsSet()
        {
            try
            {
                var association = new FileAssociation
                {
                    Extension = ".drm",
                    ProgId = "DigitalRightsEditor.drm",
                    FileTypeDescription = "Digital Rights package",
                    ExecutableFilePath = Application.ExecutablePath
                };

                bool changed = SetValue(@"Software\Classes\" + association.Extension, association.ProgId);
                changed |= SetValue(@"Software\Classes\" + association.ProgId, association.FileTypeDescription);
                changed |= SetValue(@"Software\Classes\" + association.ProgId + @"\DefaultIcon", "\"" + association.ExecutableFilePath + "\",0");
                changed |= SetValue(@"Software\Classes\" + association.ProgId + @"\shell\open\command", "\"" + association.ExecutableFilePath + "\" \"%1\"");

                if (changed && Environment.OSVersion.Platform == PlatformID.Win32NT)
                {
                    SHChangeNotify(SHCNE_ASSOCCHANGED, SHCNF_IDLIST, IntPtr.Zero, IntPtr.Zero);
                }
            }
            catch (Exception e)
            {
                logger.Error(e, "Cannot set the .drm file association.");
            }
        }

        /// <summary>
        /// Sets the default value of the key; returns true when it was missing or different.
        /// </summary>
        private static bool SetValue(string subKey, string value)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(subKey))
            {
                if (value.Equals(key.GetValue(string.Empty) as string))
                {
                    return false;
                }
                key.SetValue(string.Empty, value);
                return true;
            }
        }

        private const int SHCNE_ASSOCCHANGED = 0x08000000;
        private const int SHCNF_IDLIST = 0;

        [DllImport("shell32.dll")]
        private static extern void SHChangeNotify(int wEventId, int uFlags, IntPtr dwItem1, IntPtr dwItem2);
    }
}
