using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;

namespace FrontEnd.Tests.Console
{
    /// <summary>
    /// Console's registry key (HKCU Software\ZENSAREX\VelbeRio): its values as they were when this
    /// was made are put back on Dispose, and the values added since are removed.
    /// </summary>
    internal sealed class ConsoleRegistryKey : IDisposable
    {
        public const string SubKey = @"Software\ZENSAREX\VelbeRio";
        private readonly Dictionary<string, object> _saved = new Dictionary<string, object>();

        public ConsoleRegistryKey()
        {
            using (var key = Registry.CurrentUser.CreateSubKey(SubKey))
            {
                foreach (var name in key.GetValueNames())
                    _saved[name] = key.GetValue(name);
            }
        }

        public void Dispose()
        {
            using (var key = Registry.CurrentUser.CreateSubKey(SubKey))
            {
                foreach (var name in key.GetValueNames().Where(n => !_saved.ContainsKey(n)))
                    key.DeleteValue(name);
                foreach (var pair in _saved)
                    key.SetValue(pair.Key, pair.Value);
            }
        }
    }
}
