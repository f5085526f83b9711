/*
 * Reads and writes a Windows service's startup type directly in its registry key, and queries or
 * starts the service through ServiceController. GetStartupType and SetStartupType throw
 * InvalidOperationException when the service key is absent. GetStatus maps a missing service
 * manager to Stopped. Start blocks until the service reports Running.
 */
using System;
using System.ServiceProcess;
using Microsoft.Win32;

namespace VelbeRio.Core
{
    /// <summary>
    /// Startup type of a Windows service, kept in the registry under
    /// HKLM\SYSTEM\CurrentControlSet\Services\&lt;name&gt; (Start 2/3/4, DelayedAutostart 1).
    /// Writing it needs administrator rights and throws SecurityException without them.
    /// </summary>
    public static class WinServiceHelper
    {
        private const string ServicesKey = @"SYSTEM\CurrentControlSet\Services\";

        public static WinServiceStartupType GetStartupType(string serviceName)
        {
            using (var key = Registry.LocalMachine.OpenSubKey(ServicesKey + serviceName))
            {
                if (key == null)
                    throw new InvalidOperationException($"Service {serviceName} was not found on this computer.");

                // A missing Start value reads as 0 and gives Undefinied; Start 2 with
                // DelayedAutostart 1 gives AutomaticDelayed.
                switch (Convert.ToInt32(key.GetValue("Start", 0)))
                {
                    case 2: return Convert.ToInt32(key.GetValue("DelayedAutostart", 0)) == 1 ? WinServiceStartupType.AutomaticDelayed : WinServiceStartupType.Automatic;
                    case 3: return WinServiceStartupType.Manual;
                    case 4: return WinServiceStartupType.Disabled;
                    default: return WinServiceStartupType.Undefinied;
                }
            }
        }

        public static void SetStartupType(string serviceName, WinServiceStartupType startupType)
        {
            // Opened writable, which is where missing administrator rights surface.
            using (var key = Registry.LocalMachine.OpenSubKey(ServicesKey + serviceName, true))
            {
                if (key == null)
                    throw new InvalidOperationException($"Service {serviceName} was not found on this computer.");

                // Every type other than Manual and Disabled, Undefinied included, is written as 2
                // (automatic).
                int start = startupType == WinServiceStartupType.Manual ? 3
                    : startupType == WinServiceStartupType.Disabled ? 4 : 2;
                key.SetValue("Start", start, RegistryValueKind.DWord);
                // DelayedAutostart is always rewritten, so switching from delayed to Manual leaves
                // no stale 1 behind.
                key.SetValue("DelayedAutostart", startupType == WinServiceStartupType.AutomaticDelayed ? 1 : 0, RegistryValueKind.DWord);
            }
        }

        public static ServiceControllerStatus GetStatus(string serviceName)
        {
            using (var service = new ServiceController(serviceName))
            {
                try
                {
                    // Other failures, such as a service that does not exist, are not caught here.
                    return service.Status;
                }
                catch (NotImplementedException)
                {
                    // Mono has no service manager: nothing runs the service on this host.
                    return ServiceControllerStatus.Stopped;
                }
            }
        }

        /// <summary>
        /// Waits up to 30 seconds for the service to run.
        /// </summary>
        public static void Start(string serviceName)
        {
            using (var service = new ServiceController(serviceName))
            {
                service.Start();
                // If the service is not Running after 30 seconds, WaitForStatus throws a
                // TimeoutException.
                service.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(30));
            }
        }
    }
}
