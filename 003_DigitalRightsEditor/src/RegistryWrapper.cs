/*
 * Reads and writes named values under one fixed subkey of the current user's registry hive. The
 * key is opened fresh for each call and closed afterwards. The Try variants turn any exception
 * into false, null or default. A separate static method sets the WebClient service's
 * BasicAuthLevel under the local machine hive and reports failures in message boxes.
 */
using Microsoft.Win32;
using System;
using System.Security;
using System.Windows.Forms;

namespace DigitalRightsEditor
{
    public class RegistryWrapper : IDisposable
    {
        private const string SubKey = "Software\\ZENSAREX\\VelbeRio";
        private RegistryKey RegistryKey
        {
            get { return Registry.CurrentUser; }
        }

        public void SetValue(string name, object value)
        {
            using (var key = OpenOrCreateKey(true))
            {
                if (key == null) { return; }
                key.SetValue(name, value);
            }
        }

        /// <summary>
        /// Without createIfMissing, an absent subkey yields null; with it, the subkey is created
        /// first, so a read can create an empty key.
        /// </summary>
        public object GetValue(string name, bool createIfMissing = false)
        {
            using (var key = OpenOrCreateKey(createIfMissing))
            {
                if (key == null) { return null; }
                return key.GetValue(name);
            }
        }

        public bool TrySetValue(string name, object value)
        {
            try
            {
                using (var key = OpenOrCreateKey(true))
                {
                    if (key != null)
                    {
                        key.SetValue(name, value);
                        return true;
                    }
                }
            }
            catch (Exception)
            {

            }
            return false;
        }

        public object TryGetValue(string name, bool createIfMissing = false)
        {
            try
            {
                return GetValue(name, createIfMissing);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// A missing value makes Convert.ChangeType throw for value types, so
        /// TryGetValue&lt;int&gt; returns 0; a value that cannot be converted also returns default.
        /// </summary>
        public T TryGetValue<T>(string name, bool createIfMissing = false)
        {
            try
            {
                return (T) Convert.ChangeType(GetValue(name, createIfMissing), typeof(T));
            }
            catch (Exception)
            {
                return default;
            }
        }

        private RegistryKey OpenOrCreateKey(bool createIfMissing)
        {
            // The subkey is always opened writable, even for reads.
            RegistryKey key = RegistryKey.OpenSubKey(SubKey, true);
            if ((key == null) & createIfMissing)
            {
                key = RegistryKey.CreateSubKey(SubKey);
            }

            return key;
        }

        public void Dispose() { }

        public static bool ChangeWebClientServiceParameters()
        {
            try
            {
                bool isChangeNeeded = false;
                // Reads the current value read-only first; if the Parameters key does not exist,
                // nothing is changed and the method returns false.
                using (var regKey = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Services\WebClient\Parameters", false))
                {
                    if (regKey != null)
                    {
                        var ret = regKey.GetValue("BasicAuthLevel");
                        // Any stored value other than the DWORD 2 triggers a write; a value of
                        // another type fails the int cast and lands in the general catch.
                        isChangeNeeded = ret == null || !((int)ret == 2);
                    }
                }

                if (isChangeNeeded)
                {
                    var regKey = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Services\WebClient\Parameters", true) ??
                        Registry.LocalMachine.CreateSubKey(@"SYSTEM\CurrentControlSet\Services\WebClient\Parameters");
                    using (regKey)
                    {
                        regKey.SetValue("BasicAuthLevel", 2, RegistryValueKind.DWord);
                    }
                    // True only when a write happened; a value that is already 2 returns false.
                    return true;
                }
            }
            catch (SecurityException)
            {
                // Writing under the local machine hive without administrator rights surfaces here
                // as a SecurityException.
                MessageBox.Show("No access to Windows registry." +
                    "\nRun console as administrator or contact your system administrator." +
                    "\nIt should be done once for tune webdav feature in registry.",
                   "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return false;
        }
    }
}
