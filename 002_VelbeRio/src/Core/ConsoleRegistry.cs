/*
 * Stores and reads named values under one fixed subkey of the current user's registry hive, and
 * separately sets the WebClient service's BasicAuthLevel under the local machine hive. Each value
 * access opens the key afresh through OpenOrCreateKey and disposes it when done, so no handle is
 * held between calls. The Try variants wrap the plain ones, log failures through AppLogger and
 * return false, null or the type's default instead of throwing.
 */
using Microsoft.Win32;
using System;
using System.Security;
using System.Windows.Forms;

namespace VelbeRio.Core
{
    internal static class BooleanExtensions
    {
        /// <summary>
        /// True maps to "y" and false maps to an empty string, not to a separate negative marker.
        /// </summary>
        public static string ToYesNoString(this bool value)
        {
            return value ? "y" : "";
        }
    }

    public class ConsoleRegistry : IDisposable
    {
        private const string SubKey = @"Software\ZENSAREX\VelbeRio";
        private RegistryKey RegistryKey => Registry.CurrentUser;

        /// <summary>
        /// Opens with creation allowed, so the first write also creates the subkey. The null check
        /// only covers a key that still could not be obtained, and registry exceptions reach the
        /// caller.
        /// </summary>
        public void SetValue(string name, object value)
        {
            using (var registryKey = OpenOrCreateKey(true))
            {
                if (registryKey == null) return;

                registryKey.SetValue(name, value);
            }
        }
        /// <summary>
        /// With createIfMissing false, a missing subkey gives null without creating it. A missing
        /// value name inside an existing key also gives null.
        /// </summary>
        public object GetValue(string name, bool createIfMissing = false)
        {
            using (var registryKey = OpenOrCreateKey(createIfMissing))
            {
                if (registryKey == null) return null;
                return registryKey.GetValue(name);
            }
        }
        /// <summary>
        /// Returns true only after the value was written; a null key and any exception both end in
        /// false, with exceptions logged.
        /// </summary>
        public bool TrySetValue(string name, object value)
        {
            try
            {
                using (var registryKey = OpenOrCreateKey(true))
                {
                    if (registryKey != null)
                    {
                        registryKey.SetValue(name, value);

                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                AppLogger.Error(ex, $"Set registry {name} value {value} finished with errors");
            }
            return false;
        }
        /// <summary>
        /// Null comes back both for a missing value and for a failure, so callers cannot tell the
        /// two apart from the result.
        /// </summary>
        public object TryGetValue(string name, bool createIfMissing = false)
        {
            try
            {
                return GetValue(name, createIfMissing);
            }
            catch (Exception ex)
            {
                AppLogger.Error(ex, $"Returns NULL instead of {name}");
                return null;
            }
        }
        public T TryGetValue<T>(string name, bool createIfMissing = false)
        {
            try
            {
                // A stored string "5" read as int converts to 5. A missing value gives null, which
                // ChangeType cannot turn into a value type; the exception is logged and
                // default(T), here 0, is returned.
                return (T)Convert.ChangeType(GetValue(name, createIfMissing), typeof(T));
            }
            catch (Exception ex)
            {
                AppLogger.Error(ex, $"Returns default value of {typeof(T)}");
                return default(T);
            }
        }
        private RegistryKey OpenOrCreateKey(bool createIfMissing)
        {
            // The subkey is always opened writable, even for reads. The caller owns the returned
            // key and must dispose it.
            var registryKey = RegistryKey.OpenSubKey(SubKey, true);

            if (registryKey == null & createIfMissing)
            {
                registryKey = RegistryKey.CreateSubKey(SubKey);
            }

            return registryKey;
        }
        /// <summary>
        /// Empty because every method opens and disposes its own key.
        /// </summary>
        public void Dispose()
        {
        }



        // https://learn.microsoft.com/en-us/sharepoint/troubleshoot/administration/access-denied-opening-explorer-view
        //  HKEY_LOCAL_MACHINE\SYSTEM\CurrentControlSet\Services\WebClient\Parameters\
        // Enable Basic Authentication over HTTP in Windows Registry 
        //  BasicAuthLevel DWORD value to 2 will enable basic authentication over both HTTP and HTTPS
        // Value to 1 will enable authentication only HTTPS (recommended option).
        public static bool ChangeWebClientServiceParameters()
        {
            // Returns true only when it wrote the value. It returns false when the value is
            // already 2, when the Parameters key is absent on the first read (isChangeNeeded stays
            // false), or after an error.
            try
            {
                bool isChangeNeeded = false;

                using (var registryKey = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Services\WebClient\Parameters"))
                {
                    if (registryKey != null)
                    {
                        object value = registryKey.GetValue("BasicAuthLevel");
                        // The cast assumes a DWORD; a value stored as another kind throws and ends
                        // in the general handler below.
                        isChangeNeeded = value == null || (int)value != 2;
                    }
                }

                if (isChangeNeeded)
                {
                    // The key is reopened writable because the first open above was read-only.
                    var registryKey = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Services\WebClient\Parameters", true)
                        ?? Registry.LocalMachine.CreateSubKey(@"SYSTEM\CurrentControlSet\Services\WebClient\Parameters");

                    using (registryKey)
                    {
                        registryKey.SetValue("BasicAuthLevel", 0x2, RegistryValueKind.DWord);
                    }

                    return true;
                }
            }
            catch (SecurityException ex)
            {
                // A SecurityException gets a message asking for elevated rights; any other error
                // shows its own message.
                AppLogger.Error(ex);

                MessageBox.Show("No access to Windows registry." +
                "\nRun console as administrator or contact your system administrator." +
                "\nIt should be done once for tune webdav feature in registry.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                AppLogger.Error(ex);
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return false;
        }
    }
}
