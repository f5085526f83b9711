/*
 * Support routines for a desktop console: finding and closing other running copies of Console.exe,
 * reading flags and values from a command-line array, building or starting processes, and saving
 * or removing generic entries in the Windows Credential Manager through the CredentialManagement
 * Credential class. Most members are extension methods on string, string[] or List<Process>. The
 * methods share no state; GetTokenValue relies on IsToken to decide whether the next argument is a
 * value.
 */
using CredentialManagement;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security;
using System.Threading;

namespace VelbeRio.Core
{
    public static class ExternalProcessHelper
    {
        /// <summary>
        /// Matches by executable file name and skips the current process, so only other copies are
        /// returned; a process whose MainModule cannot be read (another bitness or user) is skipped.
        /// </summary>
        public static List<Process> GetConsoleProcesses()
        {
            return Process.GetProcessesByName("Console")
                .ToList()
                .Where(p => { try { return Path.GetFileName(p.MainModule.FileName) == "Console.exe"; } catch (Exception) { return false; } })
                .ToList()
                .Where(p => p.Id != Process.GetCurrentProcess().Id)
                .ToList(); 
        }

        /// <summary>
        /// Works through the processes one at a time: each gets a close request, a 2 second wait
        /// and, if still running, a kill. Closing three processes takes at least 3 × 2 + 1 = 7
        /// seconds. A null list does nothing.
        /// </summary>
        public static void CloseProcesses(this List<Process> processes)
        {
            if (processes != null)
            {
                foreach (var process in processes)
                {
                    // CloseMainWindow only asks the main window to close; a process without a
                    // window, or one that ignores the request, is killed below.
                    process.CloseMainWindow();
                    Thread.Sleep(2000);

                    // Refresh is needed so that HasExited reflects the current state rather than
                    // cached process information.
                    process.Refresh();
                    if (!process.HasExited)
                    {
                        process.Kill();
                    }
                }

                // A final one second pause after all processes are handled.
                Thread.Sleep(1000);
            }
        }

        #region Console Arguments
        /// <summary>
        /// Needs an exact, case-insensitive match of a whole argument: {"-Silent"} matches
        /// "-silent" but not "-sil". Null args or an empty parameter give false.
        /// </summary>
        public static bool IsParamExists(this string[] args, string parameter)
        {
            if (args!=null && !string.IsNullOrEmpty(parameter))
            {
                return args.Where(a => string.Equals(parameter, a, StringComparison.InvariantCultureIgnoreCase)).Count() > 0;
            }
            return false;
        }
    
        /// <summary>
        /// Returns the argument after the first case-insensitive match of token, unless that
        /// argument starts with "-". For {"-user","bob","-pwd"}, "-user" gives "bob". "-pwd" gives
        /// an empty string because the loop stops before the last element. Absent tokens and tokens
        /// without a value also give an empty string.
        /// </summary>
        public static string GetTokenValue(this string[] args, string token)
        {
            if (args != null && args.Length>0)
            {
                for (int i = 0; i < args.Length-1; i++)
                {
                    if (string.Equals(args[i], token, StringComparison.InvariantCultureIgnoreCase))
                    {
                        int index=i+1;

                        if (index >= args.Length) 
                        {
                            return string.Empty;
                        }
                        if (!IsToken(args[index]))
                        {
                            return args[index];
                        }
                        else
                        {
                            return string.Empty;
                        }
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Any argument beginning with "-" counts, so a value such as "-5" is read as a token and
        /// yields an empty string.
        /// </summary>
        private static bool IsToken(string name)
        {
            if (!string.IsNullOrEmpty(name))
            {
                return name.StartsWith("-");
            }
            return false;
        }
        #endregion

        /// <summary>
        /// The object initializer fills the existing StartInfo. With startProcess false, the
        /// process is returned unstarted for the caller to adjust and start. Start throws if the
        /// file cannot be launched.
        /// </summary>
        public static Process RunApplication(this string exefile, string arguments, bool errorDialog = true, ProcessWindowStyle windowStyle = ProcessWindowStyle.Normal, bool startProcess = true)
        {
            var process = new Process()
            {                                                      //https://stackoverflow.com/questions/63656349/arguments-in-processstartinfo-not-overwriting-ones-given-in-constructor
                StartInfo = { FileName = exefile, Arguments = arguments, ErrorDialog = errorDialog, WindowStyle = windowStyle}
            };

            if (startProcess)
            {
                process.Start();
            }

            return process;
        }

        /// <summary>
        /// Never starts the process. UserName, Password and Domain are applied by Start only while
        /// UseShellExecute is false. LoadUserProfile false leaves that user's profile unloaded.
        /// </summary>
        public static Process CreateProcess(this string exefile, string arguments, bool useShellExecute = false, 
            bool errorDialog = true, ProcessWindowStyle windowStyle = ProcessWindowStyle.Normal,
            string credUsername=null, string credPassword=null, string credDomain=null
            )
        {
            var process = new Process()
            {                                                      
                //https://stackoverflow.com/questions/63656349/arguments-in-processstartinfo-not-overwriting-ones-given-in-constructor
                StartInfo = {
                    FileName = exefile, 
                    Arguments = arguments,
                    UseShellExecute = useShellExecute,
                    ErrorDialog = errorDialog,
                    WindowStyle = windowStyle,
                    Domain = credDomain,
                    UserName = credUsername,
                    Password = ConvertToSecureString(credPassword),
                    LoadUserProfile = false  
                }
            };
            return process;
        }
    
        /// <summary>
        /// A null password stays null, so no password is set. Characters are copied one by one, and
        /// an empty string gives an empty SecureString.
        /// </summary>
        private static SecureString ConvertToSecureString(string password)
        {
            if (password == null)
                return null;
            SecureString securePassword = new SecureString();
            foreach (char aChar in password)
                securePassword.AppendChar(aChar);
            return securePassword;
        }
        
        public static Process RunCmd(this string fileWithPath)
        {
            // Goes through Process.Start(string), so a document or script path opens with its
            // associated program; the result can be null when no new process is started.
            return Process.Start(fileWithPath);
        }

        #region Windows Credentials Manager
        /// <summary>
        /// Returns true only when a save happened. The result is false when an entry with the same
        /// username and password already exists, or when loading the existing entry fails. Session
        /// persistence keeps the entry only for the current logon session.
        /// </summary>
        public static bool SetWCMCredential(string target, string username, string password)
        {
            using (var cred = new Credential())
            {
                cred.Target = target;

                if (!cred.Exists())
                {
                    cred.Username = username;
                    cred.Password = password;

                    cred.Type = CredentialType.Generic;
                    cred.PersistanceType = PersistanceType.Session;
                    cred.Description = "Webdav credentials from Console.exe";

                    return cred.Save();
                }
                else
                {
                    // Updates keep the stored description and rewrite only the username, password,
                    // type and persistence.
                    if (cred.Load() && (cred.Username!=username || cred.Password!=password))
                    {
                        cred.Username = username;
                        cred.Password = password;

                        cred.Type = CredentialType.Generic;
                        cred.PersistanceType = PersistanceType.Session;

                        return cred.Save();
                    }
                }

                return false; 
            }
        }

        /// <summary>
        /// Returns true when no entry exists, so true means the target is no longer stored unless
        /// Delete itself fails.
        /// </summary>
        public static bool DeleteWCMCredential(string target)
        {
            using (var cred = new Credential())
            {
                cred.Target = target;

                if (cred.Exists())
                {
                    return cred.Delete();
                }

                return true;
            }
        }

        /// <summary>
        /// Individual results are discarded; the targets are processed in order.
        /// </summary>
        public static void DeleteWCMCredentials(IEnumerable<string> targets)
        {
            foreach (var target in targets)
            {
                DeleteWCMCredential(target);
            }
        }
        #endregion
    }
}
