/*
 * Keeps a server session alive in the background for as long as a user is logged in. Execute
 * captures the user directory and starts MainFunction on a thread-pool thread through a delegate
 * BeginInvoke, so the caller returns at once. The loop creates a session, pings the keep-alive
 * URL, then waits about ten seconds in one-second steps. It checks LoggedInUserName at each step,
 * so a logout is noticed within about a second. Once the name is cleared, the session is closed
 * and the model's SessionID and SessionKey are reset.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.Text.RegularExpressions;

namespace VelbeRio.Commands
{
    public class CommandSessionControl : VelbeRioCommand
    {
        /// <summary>
        /// Captured once in Execute, so later changes to kUserDir do not affect sessions created by
        /// this run.
        /// </summary>
        private string strFleet;
        private string strTemp;
        private string[] arrTemp;

        /// <summary>
        /// Raised on the background thread, so handlers that touch WinForms controls have to
        /// marshal back to the UI thread.
        /// </summary>
        public event EventHandler SessionExpired;

        public override void Execute()
        {
            strFleet = model.kUserDir;
            new Action(MainFunction).BeginInvoke(null, null);
        }

        private void MainFunction()
        {
            while (model.LoggedInUserName.Length > 0)
            {
                // This loop repeats, a second apart, until a session key is received, because a
                // failed create sets the key to ""; a logout meanwhile ends it without a session.
                while (model.SessionKey.Length == 0 && model.LoggedInUserName.Length > 0)
                {
                    // SessionID and SessionKey are passed by ref, which C# allows only for fields,
                    // so CreateSession writes the model directly.
                    CreateSession(strFleet, ref model.SessionID, ref model.SessionKey);
                    if (model.SessionKey.Length == 0)
                    {
                        System.Threading.Thread.Sleep(1000);
                    }
                }
                // An empty key here means the user logged out during the retry loop, so no session
                // exists to keep alive.
                if (model.SessionKey.Length == 0)
                {
                    break;
                }

                try
                {
                    KeepAliveSession(model.SessionID, model.SessionKey);
                }
                catch (TimeoutException)
                {
                    // The loop does not stop after raising the event; it goes on to the wait and
                    // pings again with the same key.
                    SessionExpired?.Invoke(this, EventArgs.Empty);
                }

                for (int i = 0; i < 10; i++)
                {
                    System.Threading.Thread.Sleep(1000);
                    if (model.LoggedInUserName.Length == 0)
                    {
                        // The break only leaves this wait; the outer while then sees the empty
                        // name and exits.
                        break;
                    }
                }
            }

            // May run with SessionID 0 when the last create attempt failed.
            CloseSession(model.SessionID);
        }

        private void CreateSession(string strFleet, ref int SessionID, ref string SessionKey)
        {
            try
            {
                string version = Application.ProductVersion;
                string InstallerCodeID = model.InstallerCodeID;               
                string url = string.Format(model.ServerModel.CreateSessionUrl, strFleet, version, InstallerCodeID);
                VelbeRio.Core.AppLogger.Debug("Calling url: " + url);

                strTemp = GetPageContent(url);

                arrTemp = Regex.Split(strTemp, "<br>");

                // The reply is split on "<br>"; the second and third pieces hold the ID and key
                // after their label prefixes. For example, "x<br>Session ID : 42<br>Session Key :
                // ab" gives 42 and "ab". Too few pieces, a non-numeric ID or a failed request all
                // land in the catch, which sets 0 and "".
                SessionID = Convert.ToInt32(arrTemp[1].Replace("Session ID : ", ""));
                SessionKey = arrTemp[2].Replace("Session Key : ", "");
            }
            catch (Exception)
            {
                SessionID = 0; SessionKey = "";
            }
        }

        private void CloseSession(int SessionID)
        {
            try
            {
                string version = Application.ProductVersion;
                string InstallerCodeID = model.InstallerCodeID;               
                string url = string.Format(model.ServerModel.CloseSessionUrl, SessionID, version, InstallerCodeID);
                GetPageContent(url);
            }
            catch (Exception ex)
            {
                VelbeRio.Core.AppLogger.Error(ex, string.Format("Error closing session {0}", SessionID));
            }

            model.SessionID = 0;
            model.SessionKey = "";
        }

        private void KeepAliveSession(int SessionID, string SessionKey)
        {
            try
            {
                string version = Application.ProductVersion;
                string InstallerCodeID = model.InstallerCodeID;               
                // The timestamp is the current UTC time as fourteen digits, year down to seconds.
                string url = string.Format(model.ServerModel.KeepAliveSessionUrl, SessionID, SessionKey, DateTime.UtcNow.ToString("yyyyMMddHHmmss"), version, InstallerCodeID);
                VelbeRio.Core.AppLogger.Debug("Calling url: " + url);

                strTemp = GetPageContent(url);

                // A case-insensitive "Failure" anywhere in the reply counts as an expired session.
                // That TimeoutException is rethrown past the general catch so it reaches
                // MainFunction, while every other error is only logged.
                if (strTemp.IndexOf("Failure", StringComparison.OrdinalIgnoreCase) > -1)
                {
                    throw new TimeoutException("Session expired");
                }
            }
            catch (TimeoutException)
            {
                throw;
            }
            catch (Exception ex)
            {
                VelbeRio.Core.AppLogger.Error(ex, string.Format("Error keep alive session {0}, {1}", SessionID, SessionKey));
            }
        }

        private int GetSessionCount(string strFleet)
        {
            string version = Application.ProductVersion;
            string InstallerCodeID = model.InstallerCodeID;               
            string url = string.Format(model.ServerModel.SessionCountUrl, strFleet, version, InstallerCodeID);
            VelbeRio.Core.AppLogger.Debug("Calling url: " + url);
            return 0;
        }
    }
}
