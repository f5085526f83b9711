/*
 * Signs the user in to the document server and sets up the console for the kind of account the
 * server returns. Execute loads folder and server defaults from the registry and asks for
 * credentials when either is missing. AttemptServerLogin then sends them and parses the JSON reply
 * held in ServerMessage, showing an account chooser or a two-factor step when the reply calls for
 * one. On success the reply is copied into the model before the tail-number fetch overwrites
 * ServerMessage. On failure ShowSuccessOrFailure runs a fresh CommandLogin, so retries repeat
 * until a login succeeds or the dialog is cancelled.
 */
using System;
using System.Collections.Specialized;
using System.Windows.Forms;
using VelbeRio.Core;
using VelbeRio.Dialogs;
using System.Collections.Generic;
using System.Linq;
using System.Web.Script.Serialization;
using VelbeRio.Core.VersionTools;
using OtpNet;

namespace VelbeRio.Commands
{
    public class CommandLogin : VelbeRioCommand
    {
        /// <summary>
        /// If this is already true when Execute starts, Execute only reloads the success page;
        /// ShowSuccessOrFailure copies it back from a nested command.
        /// </summary>
        public bool LoginSuccessful = false;
        /// <summary>
        /// Holds the last raw reply: the login JSON until GetAircraftTailNumbers writes the
        /// tail-number reply over it.
        /// </summary>
        public string ServerMessage = "";
        /// <summary>
        /// Set only when the login dialog closes without OK; it reports the dialog's
        /// OpenSystemSettings choice.
        /// </summary>
        public bool OpenSystemSettingsDialog = false;

        /// <summary>
        /// Shape of the login reply as JavaScriptSerializer reads it, matching JSON members to
        /// these property names; members missing from the reply keep the type's defaults.
        /// </summary>
        private class UserLoginSettings
        {
            public bool IsSuccessful { get; set; }
            public string UserID { get; set; }
            public string UserToken { get; set; }
            public string CompanyName { get; set; }
            public string CodeID { get; set; }
            public bool IsPubFleet { get; set; }
            public bool FleetLibraryRights { get; set; }
            public bool TypeLibraryRights { get; set; }
            public bool IsLoginTable { get; set; }
            public string Fleet { get; set; }
            public string WebdavUserName { get; set; }
            public string WebdavPassword { get; set; }
            public string WebdavDomain { get; set; }
            public bool IsFlightOpsReviewer { get; set; }
            public bool DenyManageDocs { get; set; }
            public bool DenyDistribute { get; set; }
            public bool SkipReindexOnPreview { get; set; }
            public LoginErrorEnum Error { get; set; }
            public string ErrorMessage { get; set; }
            public bool IsTwoFactorEnabled { get; set; }
            public bool IsTwoFactorSetupRequired { get; set; }
            public bool IsTwoFactorEnabledForFleet { get; set; }
        }

        public enum LoginErrorEnum
        {
            Default, BadPassword, UserNotFound, NoAssignmentsForCustomLogin, WhiteListCheckFailed, LoginBusted
        }
        
        /// <summary>
        /// One entry of the other reply shape, a JSON array of accounts the user may sign in with,
        /// used to fill the account chooser.
        /// </summary>
        private class CustomLoginInfo
        {
            public string customLoginUserID { get; set; }
            public string customLoginPassword { get; set; }
            public string fleetUserID { get; set; }
            public string fleetCompanyName { get; set; }
        }

        /// <summary>
        /// Parses ServerMessage afresh on every read, so each use gets a new object built from the
        /// current reply. Any parse error is logged and yields null, which AttemptServerLogin takes
        /// to mean the reply is not a single login object.
        /// </summary>
        private UserLoginSettings Settings
        {
            get
            {
                try
                {
                    return new JavaScriptSerializer().Deserialize<UserLoginSettings>(ServerMessage);
                }
                catch (Exception ex)
                {
                    AppLogger.Error(ex, "Returns NULL");
                    return null;
                }
            }
        }

        private void UpdateModelInformationFromServerMessage()
        {
            // Read once into a local so all fields come from one parse; this must run while
            // ServerMessage still holds the login reply.
            var settings = Settings;

            model.UserID = settings.UserID;
            // kUserDir starts as the user ID and is replaced by the Fleet value for login-table
            // accounts; isAircraftLoginOnly compares aircraft entries against it.
            model.kUserDir = settings.UserID;
            model.CompanyName = settings.CompanyName;
            model.CodeID = settings.CodeID;
            // The model keeps the public-fleet flag as the string "Y" or "N", which Execute and
            // CommandHelp compare with "Y".
            model.IsPubFleet = (settings.IsPubFleet) ? "Y" : "N";
            model.SpecialLoginTableFleetLibRights = settings.FleetLibraryRights;
            model.SpecialLoginTableTypeLibRights = settings.TypeLibraryRights;
            model.SpecialLoginTable = settings.IsLoginTable;
            if (model.SpecialLoginTable)
                model.kUserDir = settings.Fleet;
            model.WebdavUserName = settings.WebdavUserName;
            model.WebdavPassword = settings.WebdavPassword;
            model.WebdavDomain = settings.WebdavDomain;
            model.SpecialLoginTableIsFlightOpsReviewer = settings.IsFlightOpsReviewer;
            model.CustomLoginDenyManageDocs = settings.DenyManageDocs;
            model.CustomLoginDenyDistribute = settings.DenyDistribute;
            model.SkipReindexOnPreview = settings.SkipReindexOnPreview;

            // Written on every call, after the model already holds the new CodeID.
            new ConsoleRegistry().SetValue("LastCodeID", model.CodeID);
        }

        public override void Execute()
        {
            // A second Execute after success only reopens the success page; nothing is sent to the
            // server again.
            if (LoginSuccessful)
            {
                AppLogger.Debug("Calling url: " + model.ServerModel.LoginSuccessUrl);
                view.ShowWebBrowser(model.ServerModel.LoginSuccessUrl);
                return;
            }

            // Cleared on both exit paths: the cancel return below and the end of this method.
            model.LogOnInProgress = true;

            // Each folder comes from the registry or, when that value is absent or unreadable,
            // from getDefaultLocalFolders; localMasterFolder has no case there and falls back to
            // C:\.
            model.ServerModel.LocalMasterFolder = GetlocalFolders("localMasterFolder");
            model.ServerModel.LocalFleetFolder = GetlocalFolders("localFleetFolder");
            model.ServerModel.LocalAircraftFolder = GetlocalFolders("localAircraftFolder");
            model.ServerModel.LocalTypeFolder = GetlocalFolders("localTypeFolder");
            model.ServerModel.LocalFlightFolder = GetlocalFolders("localFlightFolder");

            // The lambdas delay building a default until the registry has no value or the read
            // throws.
            model.ServerModel.PrimaryServerDomainName = GetValueFromRegistry("PrimaryServerDomainName", () => "aspx.docsportal.example");
            model.ServerModel.WebDavServerDomainName = GetValueFromRegistry("WebDavServerDomainName", () => "webdav.docsportal.example");
            model.ServerModel.PreviewServerDomainName = GetValueFromRegistry("PreviewServerDomainName", () => "www.docsportal.example");

            VersionChecker.VersionUpdateInfoUrl = model.ServerModel.VersionUpdateInfoUrl;

            // The dialog appears only when the user ID or password is missing; after a failed
            // login ShowSuccessOrFailure clears the password, so the retry reaches this point.
            if (string.IsNullOrEmpty(model.UserID) || string.IsNullOrEmpty(model.Password))
            {
                DlgLogin dlgLogin = new DlgLogin();
                dlgLogin.SetUserId(model.UserID);
                dlgLogin.SetRestorePasswordUrl(model.ServerModel.RestorePasswordUrl);
                dlgLogin.ShowDialog();
                model.UserID = dlgLogin.UserID;
                model.Password = dlgLogin.Password;
                model.IsExternalLogin = dlgLogin.IsExternalLogin;
				// The proxy is reloaded after the dialog closes and before the OK check, so it is
				// refreshed even when the dialog is cancelled.
				model.ServerModel.CurrentProxy = ProxyHelper.LoadFromReg();

                // Cancelling ends the whole retry chain: no server call is made and
                // ShowSuccessOrFailure is skipped, so no further dialog opens.
                if (dlgLogin.DialogResult !=DialogResult.OK)
                {
                    model.LogOnInProgress = false;
                    OpenSystemSettingsDialog = dlgLogin.OpenSystemSettings;
                    return;
                }
            }
            // Stored only once a user ID is in hand, whether it was typed or already held by the
            // model.
            new ConsoleRegistry().SetValue("LastUserID", model.UserID);
            
            view.LastSelectedButton = null;

            // AttemptServerLogin sets LoginSuccessful, and every step below depends on it.
            AttemptServerLogin();
            if (LoginSuccessful)
            {
                // Order matters here: the model must be filled from the login reply before
                // GetAircraftTailNumbers replaces ServerMessage.
                UpdateModelInformationFromServerMessage();
                GetAircraftTailNumbers();
                GetConsoleMenuConfiguration();
                if (LoginSuccessful)
                {
                    model.EnableDashboard = true;
                    model.EnableRepository = true;
                    model.EnableStageUpdates = true;
                    model.EnablePreview = true;
                    view.BindAircraftList();
                    view.BindTypeList();
                    // A company name of "[Login Table]" is replaced by kUserDir as the displayed
                    // name.
                    model.LoggedInUserName = model.CompanyName;
                    if (model.LoggedInUserName == "[Login Table]")
                        model.LoggedInUserName = model.kUserDir;
                }

                if (model.IsPubFleet == "Y")
                {
                    view.SelectDashboardButton();
                    model.EnableStatus = true;
                    model.SingleAircraft = true;
                    model.EnableNotifications = true;

                    model.FleetAircraft = VelbeRioModel.FleetOrAircraftToggle.Aircraft;
                    view.GrabTheCurrentlySelectedAircraftRegistration();
                    model.ShowAircraftList = true;
                    // The reviewer and deny flags are applied after the defaults set above, so
                    // they can only turn features off.
                    if (model.SpecialLoginTableIsFlightOpsReviewer)
                    {
                        model.EnableRepository = false;
                        model.EnableStatus = false;
                    }

                    if (model.CustomLoginDenyManageDocs)
                    {
                        model.EnableRepository = false;
                    }
                    if (model.CustomLoginDenyDistribute)
                    {
                        model.EnableStageUpdates = false;
                    }

                    view.SelectStartupViewButton();
                    view.rbAircraft.Checked = true;
                }
                else if (isAircraftLoginOnly() || model.SpecialLoginTable) //aircraft login
                {
                    model.EnableStatus = true;
                    model.SingleAircraft = true;
                    model.EnableNotifications = true;

                    model.FleetAircraft = VelbeRioModel.FleetOrAircraftToggle.Aircraft;
                    model.ShowAircraftList = (model.AircraftList.Count > 0);
                    if (model.AircraftList.Count > 0)
                    {
                        view.SelectStartupViewButton();
                        view.rbAircraft.Checked = true;
                    }
                    else
                    {
                        // With no aircraft, fleet library rights switch the account to fleet mode
                        // with repository, stage updates and preview on; without them, those three
                        // are off and the dashboard is selected.
                        if (model.SpecialLoginTableFleetLibRights)
                        {
                            model.FleetAircraft = VelbeRioModel.FleetOrAircraftToggle.Fleet;
                            model.EnableRepository = true;
                            model.EnableStageUpdates = true;
                            model.EnablePreview = true;
                            view.SelectStartupViewButton();
                        }
                        else
                        {
                            model.EnableRepository = false;
                            model.EnableStageUpdates = false;
                            model.EnablePreview = false;
                            view.SelectDashboardButton();
                        }
                    }

                    // In this branch the deny flags apply only to login-table accounts, and they
                    // come after the fleet-rights choice so they override it.
                    if (model.SpecialLoginTable)
                    {
                        if (model.CustomLoginDenyManageDocs)
                        {
                            model.EnableRepository = false;
                        }
                        if (model.CustomLoginDenyDistribute)
                        {
                            model.EnableStageUpdates = false;
                        }
                    }
                }
                else // fleet login
                {
                    // Reached when the account is neither a public fleet, nor a single matching
                    // aircraft, nor a login table.
                    model.EnableStatus = true;
                    model.EnableNotifications = true;

                    model.FleetAircraft = VelbeRioModel.FleetOrAircraftToggle.Fleet;
                    model.SingleAircraft = false;
                    view.SelectStartupViewButton();
                    view.rbFleet.Checked = true;
                }
            }
            // On failure this runs a new login before LogOnInProgress is cleared here.
            ShowSuccessOrFailure();
            model.LogOnInProgress = false;
            view.UpdateDisplay();
        }

        /// <summary>
        /// True only after a successful login when the account has exactly one aircraft whose first
        /// element equals kUserDir. Example: with the list {["ABC","N123"]} and kUserDir "ABC" it
        /// returns true, and with kUserDir "XYZ" it returns false; both cases still set
        /// CurrentSelectedKUserDir to "ABC" and CurrentSelectedTailNumber to "N123".
        /// </summary>
        private bool isAircraftLoginOnly()
        {
            bool _success = false;
            if (!LoginSuccessful)
            {
                return _success;
            }

            if (model.AircraftList.Count == 1)
            {
                string[] _tmp = model.AircraftList[0];
                if (_tmp[0] == model.kUserDir)
                {
                    _success = true;
                }
                model.CurrentSelectedKUserDir = _tmp[0];
                model.CurrentSelectedTailNumber = _tmp[1];
            }
            return _success;
        }

        /// <summary>
        /// Sends the credentials and sets LoginSuccessful from the reply. A reply that is not a
        /// single login object is tried as a list of accounts; picking one marks the login external
        /// and calls this method again. Two-factor entry applies only to non-external logins on
        /// fleets with two-factor enabled. Errors end in a message box, and the finally block
        /// clears the two-factor code and secret on every exit.
        /// </summary>
        private void AttemptServerLogin()
        {
            // Reset first so every early return and every exception leaves it false.
            LoginSuccessful = false;
            try
            {
                AppLogger.Info("Attempt server login.");
                NameValueCollection loginInfo = new NameValueCollection
                {
                    { "u", model.UserID },
                    { "p", model.Password },
                    { "ConsoleVersion", Application.ProductVersion },
                    { "Branding", model.InstallerCodeID },
                    { "2FAFeatureEnabled", "y" },
                    { "isExternalLogin", model.IsExternalLogin ? "y" : "" }
                };
                
                AppLogger.Debug("Calling url " + model.ServerModel.AttemptLogOnUrl);
                ServerMessage = GetPageContent(model.ServerModel.AttemptLogOnUrl, loginInfo);
                System.Console.WriteLine(ServerMessage);

                // Null means the reply did not parse as a login object; it may be the account list
                // instead.
                if (Settings == null)
                {
                    try
                    {
                        var customLoginItems = new JavaScriptSerializer().Deserialize<List<CustomLoginInfo>>(ServerMessage);
                        // An empty list, a cancelled chooser or a reply of neither shape all reach
                        // the throw below, which the outer catch turns into an error box.
                        if (customLoginItems.Any())
                        {
                            dlgLoginUsingMultipleAccounts dlg = new dlgLoginUsingMultipleAccounts();
                            dlg.lvwAccounts.Items.Clear();
                            // Each row holds the ID, company and password in that column order;
                            // the dialog's choice is read back through its UserID and Password.
                            dlg.lvwAccounts.Items.AddRange(customLoginItems.Select(cl => new ListViewItem(new[] { cl.customLoginUserID, cl.fleetCompanyName, cl.customLoginPassword })).ToArray());
                            dlg.ShowDialog();
                            if (dlg.DialogResult == DialogResult.OK)
                            {
                                model.UserID = dlg.UserID;
                                model.Password = dlg.Password;
                                // Marking the login external makes the repeated call skip
                                // two-factor entry and take the user ID and token from its own
                                // reply.
                                model.IsExternalLogin = true;
                                // The nested call sets LoginSuccessful itself; returning here also
                                // skips the throw below.
                                AttemptServerLogin();
                                return;
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        AppLogger.Info("It is not a custom logins items");
                    }

                    throw new ApplicationException("Can't load user information");
                }

                if (Settings.IsSuccessful)
                {
                    // External logins never reach the two-factor dialogs.
                    if (!model.IsExternalLogin && Settings.IsTwoFactorEnabledForFleet)
                    {
                        // A code is asked for only when the user already has two-factor set up;
                        // any other state, such as setup being required, goes to the setup dialog.
                        if (Settings.IsTwoFactorEnabled && !Settings.IsTwoFactorSetupRequired)
                        {
                            dlgLogin2FA dlgLogin2FA = new dlgLogin2FA();
                            dlgLogin2FA.ShowDialog();
                            if (dlgLogin2FA.DialogResult == DialogResult.OK)
                            {
                                // Spaces are stripped, so "123 456" is sent as "123456".
                                model.TwoFactorCode = dlgLogin2FA.TwoFactorCode.Text.Replace(" ", "");
                                // A failed check ends the attempt with LoginSuccessful false,
                                // which makes ShowSuccessOrFailure start over.
                                if (!VerifyTwoFactorCode(out string errorMessage))
                                {
                                    ShowErrorBox(errorMessage);
                                    view.ShowBlankPage();
                                    Application.DoEvents();
                                    LoginSuccessful = false;
                                    return;
                                }
                            }
                            else
                            {
                                // Cancelling the code dialog fails the login without showing a
                                // message.
                                LoginSuccessful = false;
                                return;
                            }
                        }
                        else
                        {
                            dlgLogin2FASetup dlgLogin2FASetup = new dlgLogin2FASetup();
                            dlgLogin2FASetup.Username = Settings.UserID;
                            dlgLogin2FASetup.ShowDialog();
                            if (dlgLogin2FASetup.DialogResult == DialogResult.OK)
                            {
                                model.TwoFactorCode = dlgLogin2FASetup.txtTwoFactorCode.Text.Replace(" ", "");
                                // The secret from the setup dialog goes out with the code; since
                                // the finally block clears it each time, VerifyTwoFactorCode adds
                                // the 2FASecret field only on this path.
                                model.TwoFactorSecret = dlgLogin2FASetup.txtTwoFactorSecret.Text;
                                if (!VerifyTwoFactorCode(out string errorMessage))
                                {
                                    ShowErrorBox(errorMessage);
                                    view.ShowBlankPage();
                                    Application.DoEvents();
                                    LoginSuccessful = false;
                                    return;
                                }
                            }
                            else
                            {
                                LoginSuccessful = false;
                                return;
                            }
                        }
                    }
                    else if (model.IsExternalLogin)
                    {
                        // An external login replaces the chosen credentials in the model with the
                        // user ID and token from the server's reply.
                        model.UserID = Settings.UserID;
                        model.Password = Settings.UserToken;
                    }
                    
                    // Reached by a plain login, an external login, or a verified two-factor code.
                    LoginSuccessful = true;
                    view.ShowBlankPage();
                    Application.DoEvents();
                }
                else
                {
                    // A refused login shows the server's ErrorMessage and leaves LoginSuccessful
                    // false.
                    ShowErrorBox(Settings.ErrorMessage);
                    view.ShowBlankPage();
                    Application.DoEvents();
                }
            }
            catch (Exception ex)
            {
                AppLogger.Error(ex, "Login failed");
                // Also catches the throw for an unreadable reply and any failure inside
                // VerifyTwoFactorCode.
                MessageBox.Show("File Server Login Error:  " + ex.Message + ", please try again");
            }
            finally
            {
                // Runs on every exit, including the returns above and the nested call, so no code
                // or secret stays in the model.
                model.TwoFactorCode = string.Empty;
                model.TwoFactorSecret = string.Empty;
            }
        }

        /// <summary>
        /// Sends the same credentials plus the code and, during setup, the secret, then returns the
        /// reply's IsSuccessful, filling errorMessage only when that is false. Exceptions from the
        /// request or the parse are not caught here and go on to AttemptServerLogin's catch.
        /// </summary>
        private bool VerifyTwoFactorCode(out string errorMessage)
        {
            AppLogger.Info("Attempt 2FA server login.");
            NameValueCollection loginInfo = new NameValueCollection
            {
                { "u", model.UserID },
                { "p", model.Password },
                { "ConsoleVersion", Application.ProductVersion },
                { "Branding", model.InstallerCodeID },
                { "2FACode", model.TwoFactorCode },
                { "2FAFeatureEnabled", "y" }
            };
            // Only the setup path fills the secret; when two-factor is already set up, the field
            // is left out.
            if (!string.IsNullOrEmpty(model.TwoFactorSecret))
            {
                loginInfo.Add("2FASecret", model.TwoFactorSecret);
            }

            AppLogger.Debug("Calling url " + model.ServerModel.AttemptLogOnUrl);
            string serverResponse = GetPageContent(model.ServerModel.AttemptLogOnUrl, loginInfo);
            System.Console.WriteLine("2FA response: " + serverResponse);

            var userLoginSettings = new JavaScriptSerializer().Deserialize<UserLoginSettings>(serverResponse);
            errorMessage = !userLoginSettings.IsSuccessful ? userLoginSettings.ErrorMessage : "";
            return userLoginSettings.IsSuccessful;
        }

        /// <summary>
        /// The message goes through string.Format only when values are given, so a server text
        /// with braces, or none, is shown as it stands.
        /// </summary>
        private void ShowErrorBox(string message, params object[] vals)
        {
            // Newlines become spaces, so "Bad\npassword" is shown as "Bad password".
            MessageBox.Show((vals.Length == 0 ? message ?? "" : string.Format(message, vals)).Replace("\n", " "), "Login error.",
                MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        private void GetAircraftTailNumbers()
        {
            // Writes the tail-number reply into ServerMessage, so any later Settings read parses
            // this reply instead of the login one.
            model.UpdateAircraftTailNumbers(out ServerMessage);
        }

        private void GetConsoleMenuConfiguration()
        {
            model.UpdateStartupViewForFleet();
        }

        /// <summary>
        /// Returns the registry value as a string when it exists; a missing value or a read that
        /// throws falls back to getDefaultValue, which is called only in those cases.
        /// </summary>
        private string GetValueFromRegistry(string regStrValue, Func<string> getDefaultValue)
        {
            try
            {
                var strTmp = new ConsoleRegistry().GetValue(regStrValue, false);
                return strTmp != null ? strTmp.ToString() : getDefaultValue();
            }
            catch (Exception e)
            {
                AppLogger.Error(e, "Returns DEFAULT VALUE");
                return getDefaultValue();
            }
        }

        private string GetlocalFolders(string RegStrValue)
        {
            return GetValueFromRegistry(RegStrValue, () => getDefaultLocalFolders(RegStrValue));
        }
                   
        /// <summary>
        /// Default folder for each key; any key without a case, such as localMasterFolder, gets
        /// C:\.
        /// </summary>
        private string getDefaultLocalFolders(string RegStrValue)
        {
            switch (RegStrValue)
            {
                case "localFleetFolder": return "C:\\CONSOLEDOCS\\FLEET\\";
                case "localAircraftFolder": return "C:\\CONSOLEDOCS\\AIRCRAFT\\";
                case "localTypeFolder": return "C:\\CONSOLEDOCS\\AIRCRAFT_TYPE\\";
                case "localFlightFolder": return "C:\\CONSOLEDOCS\\FLIGHT\\";
                default: return "C:\\";
            }
        }
        
        private void ShowSuccessOrFailure()
        {
            // On failure the password is cleared and a new CommandLogin runs through the
            // controller; its empty password reopens the login dialog, and its outcome is copied
            // back here, so retries go on until a success or a cancel.
            if (!LoginSuccessful)
            {
                CommandLogin cmd = new CommandLogin();
                view.Model.Password = "";
                view.Controller.Execute(cmd);
                OpenSystemSettingsDialog = cmd.OpenSystemSettingsDialog;
                LoginSuccessful = cmd.LoginSuccessful;
            }
            else
            {
                // On success, each child of pageSrcDestView is resized to fill it.
                foreach (var c in view.pageSrcDestView.Controls)
                {
                    ((Control) c).Size = view.pageSrcDestView.Size;
                }
            }
        }
    }
}
