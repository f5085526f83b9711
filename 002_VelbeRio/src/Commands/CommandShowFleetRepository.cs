/*
 * Shows a repository as a two-pane explorer bound to a remote WebDAV folder and handles mapping
 * that folder to a drive. The abstract base keeps one pane per account context, keyed by name in
 * pageSrcDestView: it reuses a connected pane, replaces one that failed to connect, and wires the
 * pane's mount, unmount, open and copy buttons. Subclasses supply only four addresses: the browser
 * page, the local source folder, the remote destination and the UNC path for Explorer. The fleet
 * subclass builds these from the server's URL templates and the model's session values.
 */
using VelbeRio.Core.MapDrive;
using System;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using VelbeRio.Core;

namespace VelbeRio.Commands
{
    abstract class CommandShowBaseRepository : VelbeRioCommand
    {
        protected abstract string GetWebBrowserUrl();
        protected abstract string GetExplorerBrowsersSrcUrl();
        protected abstract string GetExplorerBrowsersDstUrl();
        protected abstract string GetOpenFileExplorerUrl();

        public override void Execute()
        {
            string expectedControlName = GetExpectedControlName();

            // Every pane is hidden first, so at the end only the pane for the current context is
            // visible.
            foreach (var c in view.pageSrcDestView.Controls)
            {
                ((Control) c).Visible = false;
            }

            if (view.pageSrcDestView.Controls.ContainsKey(expectedControlName))
            {
                // A pane that failed to connect is disposed; disposing a WinForms control also
                // removes it from its parent's Controls, so the check below then builds a new
                // pane.
                var oldExp = (Controls.ExplorerDoublePane)view.pageSrcDestView.Controls[expectedControlName];
                if (!oldExp.IsConnectSuccess())
                {
                    oldExp.Dispose();
                }
            }
            
            if (!view.pageSrcDestView.Controls.ContainsKey(expectedControlName))
            {
                Controls.ExplorerDoublePane exp = new Controls.ExplorerDoublePane();
                exp.Name = expectedControlName;
                exp.Size = view.pageSrcDestView.Size;
                // When bShowDualPane is false, the local pane is hidden.
                exp.SetViewStyleHideLocal(!model.bShowDualPane);
                exp.MountButtonClick += explorerDoublePane1_MountButtonClick;
                exp.UnmountButtonClick += explorerDoublePane1_UnmountButtonClick;
                exp.OpenExplorerButtonClick += explorerDoublePane1_OpenExplorerButtonClick;
                exp.CopyToClipboardExplorerButtonClick += explorerDoublePane1_CopyToClipboardExplorerButtonClick;
                view.pageSrcDestView.Controls.Add(exp);

                // The hidden browser loads the repository page first, and DoEvents lets it process
                // before the explorer panes are pointed at the source and destination.
                view.ShowWebBrowserHidden(GetWebBrowserUrl());
                Application.DoEvents();
                view.ShowExplorerBrowsers(GetExplorerBrowsersSrcUrl(), GetExplorerBrowsersDstUrl());
            }
            else
            {
                // An existing, connected pane keeps its state; only focus moves to it.
                view.FocusExplorerBrowsers();
            }
            
            var ctl = (Controls.ExplorerDoublePane) view.pageSrcDestView.Controls[expectedControlName];
            ctl.Visible = true;
        }
        
        /// <summary>
        /// Aircraft and Flight panes are keyed by tail number, Type panes by kUserDir plus type,
        /// and any other mode by kUserDir. Example: Aircraft mode with tail N123 gives
        /// "AircraftN123", and Fleet mode with kUserDir ABC gives "FleetABC".
        /// </summary>
        private string GetExpectedControlName()
        {
            if ((model.FleetAircraft == VelbeRioModel.FleetOrAircraftToggle.Aircraft) || (model.FleetAircraft == VelbeRioModel.FleetOrAircraftToggle.Flight))
                return model.FleetAircraft.ToString() + model.CurrentSelectedTailNumber;
            if (model.FleetAircraft == VelbeRioModel.FleetOrAircraftToggle.Type)
                return model.FleetAircraft.ToString() + model.kUserDir + model.CurrentSelectedType;
            else
                return model.FleetAircraft.ToString() + model.kUserDir;
        }

        private void explorerDoublePane1_MountButtonClick(object sender, EventArgs e)
        {
            // Nothing happens when PrepareBeforeMap returns false.
            if (MappedDriveHelper.PrepareBeforeMap())
            {
                string _url = GetExplorerBrowsersDstUrl();

                // A destination already in MappedDrives is not mapped again; its drive letter is
                // shown instead.
                if (model.MappedDrives.Any(d => d.Url == _url))
                {
                    var mappedDrive = model.MappedDrives.FirstOrDefault(mp=>mp.Url== _url);
                    MessageBox.Show("Url already mapped to drive "+ mappedDrive.Drive);
                    return;
                }

                try
                {
                    // Takes the first letter the helper returns; an empty result raises the
                    // no-free-drives error below.
                    string freeDrive =  MappedDriveHelper.GetFreeDrivesLetters(true).FirstOrDefault();
                    if (string.IsNullOrEmpty(freeDrive))
                    {
                        throw new ApplicationException("No free drives for mapping.");
                    }
                    model.MappedDrives.Add( MappedDriveHelper.Map(_url, model.WebdavUserName, model.WebdavPassword, freeDrive));
                    // The letter is checked after mapping; if the drive does not exist, the
                    // empty-message exception makes the box show only "Cannot map drive!".
                    if (MappedDriveHelper.ISDriveExists(freeDrive))
                    {
                        MessageBox.Show("Drive " + freeDrive + " mapped.");
                    }
                    else
                    {
                        throw new ApplicationException("");

                    }
                }
                catch (Exception exp)
                {
                    AppLogger.Error(exp);
                    MessageBox.Show($"Cannot map drive!{(string.IsNullOrEmpty(exp.Message) ? "" : "\nError:" + exp.Message)}", 
                        "Error", 
                        MessageBoxButtons.OK, 
                        MessageBoxIcon.Error);
                }
            }
        }

        private void explorerDoublePane1_UnmountButtonClick(object sender, EventArgs e)
        {
            // With one mapped drive it is removed without asking; with more, the dialog's OK
            // unmaps all of them and Yes only the selected ones; with none, nothing happens.
            if (model.MappedDrives.Count == 1)
            {
                
                MappedDriveHelper.UnmapAll(model.MappedDrives);
            }
            else if (model.MappedDrives.Count > 1)
            {
                Controls.Forms.dlgUnmapDrives dlg = new Controls.Forms.dlgUnmapDrives(model.MappedDrives);
                var result = dlg.ShowDialog();
                if (result == DialogResult.OK)
                {
                    MappedDriveHelper.UnmapAll(model.MappedDrives);
                }
                else 
                if (result == DialogResult.Yes)
                {
                    MappedDriveHelper.UnmapSelected(model.MappedDrives,dlg.SelectedDrives);
                }
            }
        }

        private void explorerDoublePane1_OpenExplorerButtonClick(object sender, EventArgs e)
        {
            if (MappedDriveHelper.PrepareBeforeMap())
            {
                string _url = GetOpenFileExplorerUrl();

                try
                {
                    // Maps without a drive letter, and only when this address is not yet in
                    // MappedDrives; Explorer then opens the UNC path directly.
                    if (model.MappedDrives.All(d => d.Url != _url))
                    {
                        model.MappedDrives.Add(MappedDriveHelper.Map(_url, model.WebdavUserName, model.WebdavPassword, ""));
                    }

                    // A path that does not exist after mapping is reported through the same error
                    // box.
                    if (MappedDriveHelper.ISNetFolderExists(_url))
                    {
                        ExternalProcessHelper.RunApplication("explorer.exe", _url, true, ProcessWindowStyle.Normal, true);
                    }
                    else
                    {
                        throw new ApplicationException("Mapped directory not found.");
                    }
                }
                catch (Exception exp)
                {
                    AppLogger.Error(exp, "Mapping error");
                    MessageBox.Show($"{exp.Message}", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }
        private void explorerDoublePane1_CopyToClipboardExplorerButtonClick(object sender, EventArgs e)
        {
            // Copies the UNC form, the same path the open button passes to Explorer.
            Clipboard.SetText(GetOpenFileExplorerUrl());
        }
    }


    class CommandShowFleetRepository : CommandShowBaseRepository
    {
        protected override string GetWebBrowserUrl()
        {
            string consoleVersion = Application.ProductVersion;
            string brandingInfo = model.InstallerCodeID;
            // FleetRepositoryUrl is a format template filled in order: {0} kUserDir, {1}
            // SessionID, {2} SessionKey, {3} product version, {4} branding code.
            string retVal = string.Format(model.ServerModel.FleetRepositoryUrl, model.kUserDir, model.SessionID, model.SessionKey, consoleVersion, brandingInfo);
            AppLogger.Debug("Calling url: " + retVal);
            return retVal;
        }

        protected override string GetExplorerBrowsersSrcUrl()
        {
            return model.ServerModel.LocalFleetFolder;
        }

        protected override string GetExplorerBrowsersDstUrl()
        {
            string retVal = string.Format(model.ServerModel.FleetRepositoryFolderUrl, model.kUserDir, model.SessionID);
            
            // With the default WebDAV domain, the www host is replaced by kUserDir plus the mode
            // name, so for kUserDir ABC in Fleet mode "://www" becomes "://ABCFleet"; other
            // domains keep the template's host.
            if (model.ServerModel.WebDavServerDomainName == "webdav.docsportal.example")
            {
                retVal = retVal.Replace("://www", "://" + model.kUserDir + model.FleetAircraft);
            }
            
            AppLogger.Debug("Calling url: " + retVal);
            return retVal;
        }

        protected override string GetOpenFileExplorerUrl()
        {
            string retVal = string.Format(model.ServerModel.FleetRepositoryFolderUrl, model.kUserDir, model.SessionID);
            const string prefix = @"\\";
            // Turns the https address into a Windows WebDAV UNC path: the scheme becomes \\,
            // slashes become backslashes, and the www host becomes the per-account host with
            // @SSL@443, which directs the WebDAV redirector to HTTPS on port 443. For kUserDir ABC
            // in Fleet mode, the host part becomes \\ABCFleet. followed by the domain and
            // @SSL@443.
            retVal = retVal.Replace("https://", prefix).Replace("/", @"\")
                     .Replace("www.docsportal.example", $"{model.kUserDir}{model.FleetAircraft}.docsportal.example@SSL@443");
            if (model.ServerModel.WebDavServerDomainName != "webdav.docsportal.example")
            {
                // A non-default WebDAV domain gets the same @SSL@443 suffix after its own name.
                retVal = retVal.Replace(model.ServerModel.WebDavServerDomainName, $"{model.ServerModel.WebDavServerDomainName}@SSL@443");
            }
            
            AppLogger.Debug("Calling url: " + retVal);
            return retVal;
        }
    }
}
