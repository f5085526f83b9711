/*
 * Shows a local folder and a WebDAV server folder side by side and queues transfers between them
 * through TransferManager. SetSourceUrl fixes the local root and SetDestUrl opens a session and
 * the server root. The pane keeps the open folder of each side in fields: the double-click
 * handlers change them, and the Refresh methods and transfer buttons read them. Each list item
 * carries its full path or server item in Tag, which uploads and downloads read back. TasksChanged
 * events from TransferManager are marshalled to the UI thread to relist the local folder.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using System.Windows.Forms;
using GalsaZa.WebDav.BrowserControl;
using GalsaZa.WebDAV.Client;
using VelbeRio.Core;

namespace VelbeRio.Controls
{
    /// <summary>
    /// Two panes: the local folder on the left, the server's WebDAV folder on the right. Upload and
    /// Download queue transfers between the open folders of both panes; double-click opens a folder,
    /// ".." goes back up. The toolbar's drive buttons are raised as events for the command that
    /// hosts the pane.
    /// </summary>
    public class ExplorerDoublePane : UserControl
    {
        /// <summary>
        /// Raised by the toolbar's drive buttons with this pane as sender; the pane does nothing
        /// else on these clicks.
        /// </summary>
        public event EventHandler MountButtonClick;
        public event EventHandler UnmountButtonClick;
        public event EventHandler OpenExplorerButtonClick;
        public event EventHandler CopyToClipboardExplorerButtonClick;

        private const string UpName = "..";

        /// <summary>
        /// Folder the pane was opened with; the ".." entry is hidden there, so navigation never
        /// climbs above it.
        /// </summary>
        private string localRoot;
        /// <summary>
        /// Local folder now listed; double-click changes it, and downloads use it as their target.
        /// </summary>
        private string localFolder;
        private WebDavSession session;
        /// <summary>
        /// Server folder opened by SetDestUrl; RefreshServer leaves out ".." while serverFolder is
        /// this same object.
        /// </summary>
        private IFolder serverRoot;
        /// <summary>
        /// Server folder now listed and the target of uploads; while it is null, RefreshServer and
        /// uploads do nothing.
        /// </summary>
        private IFolder serverFolder;
        private bool connectSuccess;
        /// <summary>
        /// User name from SetDestUrl, handed to uploads as their author.
        /// </summary>
        private string author;
        /// <summary>
        /// Handed to every upload this pane queues, so they all share one collection.
        /// </summary>
        private readonly LockCollection locks = new LockCollection();

        private ToolStrip toolStrip;
        private SplitContainer split;
        private Label lblLocal;
        private Label lblServer;
        private ListView lvLocal;
        private ListView lvServer;
        private Label lblStatus;

        public ExplorerDoublePane()
        {
            InitializeComponent();
            TransferManager.TasksChanged += TransferManager_TasksChanged;
        }

        public bool IsConnectSuccess()
        {
            return connectSuccess;
        }

        /// <summary>
        /// The local pane's open folder, without a trailing separator (it would escape the
        /// closing quote of a command-line argument).
        /// </summary>
        public string GetCurrentUrl()
        {
            // For example C:\Data\ gives C:\Data; a path made only of separators would trim to
            // nothing, so it is returned unchanged.
            string path = localFolder.TrimEnd('\\', '/');
            return path.Length > 0 ? path : localFolder;
        }

        public void SetViewStyleHideLocal(bool hideLocal)
        {
            split.Panel1Collapsed = hideLocal;
        }

        public void setLabels(string localCaption, string serverCaption, Color backColor, Color foreColor)
        {
            lblLocal.Text = localCaption;
            lblServer.Text = serverCaption;
            foreach (var label in new[] { lblLocal, lblServer })
            {
                label.BackColor = backColor;
                label.ForeColor = foreColor;
            }
        }

        public void SetSourceUrl(string folder)
        {
            // Creating the folder first keeps the listing below from failing on a folder that does
            // not exist yet; a failure here is only logged.
            FileHelper.TryCreateFolders(folder);
            // Setting both fields puts the pane back at its root.
            localRoot = localFolder = folder;
            RefreshLocal();
        }

        /// <summary>
        /// Opens the server folder with the account's credentials, through the proxy when one is
        /// given. A failure shows in the status line and leaves IsConnectSuccess false.
        /// </summary>
        public async void SetDestUrl(string url, string user, string password, string domain, string proxyServer, int proxyPort, string proxyLogin, string proxyPassword)
        {
            // Cleared before the first await, so callers checking IsConnectSuccess see false while
            // the connection is pending.
            connectSuccess = false;
            author = user;
            lblStatus.Text = "Connecting to " + url + " ...";
            try
            {
                session = new WebDavSession { Credentials = new NetworkCredential(user, password, domain) };
                session.WebDavMessage += FileLogger.WebDavMessage;
                session.WebDavError += FileLogger.WebDavError;
                if (!string.IsNullOrEmpty(proxyServer))
                {
                    var proxy = new WebProxy(proxyServer, proxyPort);
                    if (!string.IsNullOrEmpty(proxyLogin))
                        proxy.Credentials = new NetworkCredential(proxyLogin, proxyPassword);
                    session.Proxy = proxy;
                }

                // Root and open folder start as the same object, so the first listing shows no
                // ".." entry.
                serverRoot = serverFolder = await session.GetFolderAsync(new Uri(url));
                connectSuccess = true;
                // Success is marked before listing, so a failed listing only shows in the status
                // line.
                await RefreshServer();
            }
            catch (Exception ex)
            {
                AppLogger.Error(ex, "Cannot open " + url);
                lblStatus.Text = "Cannot connect to " + url + ": " + ex.Message;
            }
        }

        private void RefreshLocal()
        {
            // BeginUpdate stops repainting per item; EndUpdate sits outside the try, so a failed
            // listing still ends the update.
            lvLocal.BeginUpdate();
            lvLocal.Items.Clear();
            try
            {
                // PathEquals ignores case and trailing separators, so C:\Data\ and c:\data both
                // count as the root.
                if (!PathEquals(localFolder, localRoot))
                    lvLocal.Items.Add(new ListViewItem(UpName));
                // Folders come before files, each sorted by full path; Tag keeps the full path for
                // navigation and uploads, while ".." has no Tag.
                foreach (var dir in Directory.GetDirectories(localFolder).OrderBy(d => d))
                    lvLocal.Items.Add(new ListViewItem(new[] { Path.GetFileName(dir), "Folder", "" }) { Tag = dir });
                // Sizes show with group separators, e.g. 1234567 bytes as 1,234,567 in an English
                // culture.
                foreach (var file in Directory.GetFiles(localFolder).OrderBy(f => f))
                    lvLocal.Items.Add(new ListViewItem(new[] { Path.GetFileName(file), "File", new FileInfo(file).Length.ToString("N0") }) { Tag = file });
            }
            catch (Exception ex)
            {
                AppLogger.Error(ex, "Cannot list " + localFolder);
                lblStatus.Text = ex.Message;
            }
            lvLocal.EndUpdate();
        }

        private async Task RefreshServer()
        {
            if (serverFolder == null)
                return;
            try
            {
                // Children are fetched before the list is cleared, so a failed request leaves the
                // old listing on screen.
                IHierarchyItem[] children = await serverFolder.GetChildrenAsync();
                lvServer.BeginUpdate();
                lvServer.Items.Clear();
                if (serverFolder != serverRoot)
                    lvServer.Items.Add(new ListViewItem(UpName));
                // false sorts before true, so folders come first, then items by display name.
                foreach (var item in children.OrderBy(i => i.ItemType != ItemType.Folder).ThenBy(i => i.DisplayName))
                {
                    string size = item is IFile file ? file.ContentLength.ToString("N0") : "";
                    lvServer.Items.Add(new ListViewItem(new[] { item.DisplayName, item.ItemType == ItemType.Folder ? "Folder" : "File", size }) { Tag = item });
                }
                lvServer.EndUpdate();
                // A successful listing replaces any earlier status text, the connecting message
                // included, with the folder's address.
                lblStatus.Text = serverFolder.Href.ToString();
            }
            catch (Exception ex)
            {
                AppLogger.Error(ex, "Cannot list " + serverFolder.Href);
                lblStatus.Text = ex.Message;
            }
        }

        private void lvLocal_DoubleClick(object sender, EventArgs e)
        {
            var item = lvLocal.SelectedItems.Cast<ListViewItem>().FirstOrDefault();
            if (item == null)
                return;
            // The trailing separator is trimmed first, since GetDirectoryName of C:\Data\Sub\
            // returns C:\Data\Sub itself rather than its parent.
            if (item.Text == UpName)
                localFolder = Path.GetDirectoryName(localFolder.TrimEnd(Path.DirectorySeparatorChar));
            else if (Directory.Exists((string)item.Tag))
                localFolder = (string)item.Tag;
            else
                return;
            RefreshLocal();
        }

        private async void lvServer_DoubleClick(object sender, EventArgs e)
        {
            var item = lvServer.SelectedItems.Cast<ListViewItem>().FirstOrDefault();
            if (item == null)
                return;
            try
            {
                // The parent comes from the server; if the request fails, the status line shows it
                // and the open folder stays unchanged.
                if (item.Text == UpName)
                    serverFolder = await serverFolder.GetParentAsync();
                else if (item.Tag is IFolder folder)
                    serverFolder = folder;
                else
                    return;
                await RefreshServer();
            }
            catch (Exception ex)
            {
                AppLogger.Error(ex, "Cannot open folder");
                lblStatus.Text = ex.Message;
            }
        }

        private void btnUpload_Click(object sender, EventArgs e)
        {
            // Only items with a string Tag are paths, which drops the ".." entry.
            string[] files = lvLocal.SelectedItems.Cast<ListViewItem>().Select(i => i.Tag as string).Where(t => t != null).ToArray();
            if (serverFolder == null || files.Length == 0)
                return;
            // The callback relists the server pane after the upload; its task is discarded because
            // the callback returns nothing.
            TransferManager.AddUpTask(files, serverFolder, this, () => { var _ = RefreshServer(); }, false, locks, author);
        }

        private async void btnDownload_Click(object sender, EventArgs e)
        {
            // Only items with a server item in Tag are kept, which drops the ".." entry.
            List<IHierarchyItem> items = lvServer.SelectedItems.Cast<ListViewItem>().Select(i => i.Tag as IHierarchyItem).Where(t => t != null).ToList();
            if (items.Count == 0)
                return;
            try
            {
                // Files go into the local folder that is open at the moment of the click.
                await TransferManager.AddDownTask(items, localFolder, false);
            }
            catch (Exception ex)
            {
                AppLogger.Error(ex, "Download failed");
                lblStatus.Text = ex.Message;
            }
        }

        private async void btnRefresh_Click(object sender, EventArgs e)
        {
            RefreshLocal();
            await RefreshServer();
        }

        /// <summary>
        /// Raised from the transfer threads; a finished download shows in the local pane.
        /// </summary>
        private void TransferManager_TasksChanged(object sender, EventArgs e)
        {
            // BeginInvoke needs a window handle; it runs RefreshLocal on the UI thread without
            // blocking the transfer thread.
            if (IsHandleCreated && !IsDisposed)
                BeginInvoke(new Action(RefreshLocal));
        }

        private static bool PathEquals(string a, string b)
        {
            // Two nulls count as equal.
            return string.Equals(a?.TrimEnd('\\', '/'), b?.TrimEnd('\\', '/'), StringComparison.OrdinalIgnoreCase);
        }

        protected override void Dispose(bool disposing)
        {
            // Removes the constructor's handler, so TransferManager stops calling into a disposed
            // pane.
            if (disposing)
                TransferManager.TasksChanged -= TransferManager_TasksChanged;
            base.Dispose(disposing);
        }

        private ListView NewList(string name)
        {
            // With HideSelection off, the selection stays visible while the toolbar has focus; the
            // three columns match the three texts the Refresh methods give each item.
            var list = new ListView { Name = name, Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, HideSelection = false };
            list.Columns.Add("Name", 260);
            list.Columns.Add("Type", 70);
            list.Columns.Add("Size", 90, HorizontalAlignment.Right);
            return list;
        }

        /// <summary>
        /// Fill controls are added before the Top and Bottom ones because WinForms docks in reverse
        /// collection order, so each list and the split take only the room the labels, status line
        /// and toolbar leave.
        /// </summary>
        private void InitializeComponent()
        {
            this.toolStrip = new ToolStrip();
            this.split = new SplitContainer();
            this.lblLocal = new Label { Dock = DockStyle.Top, Height = 22, TextAlign = ContentAlignment.MiddleLeft, Text = "Local Files" };
            this.lblServer = new Label { Dock = DockStyle.Top, Height = 22, TextAlign = ContentAlignment.MiddleLeft, Text = "Server Files" };
            this.lvLocal = NewList("lvLocal");
            this.lvServer = NewList("lvServer");
            this.lblStatus = new Label { Dock = DockStyle.Bottom, Height = 20, Name = "lblStatus" };
            this.split.SuspendLayout();
            this.SuspendLayout();
            //
            // toolStrip
            //
            this.toolStrip.GripStyle = ToolStripGripStyle.Hidden;
            this.toolStrip.Items.Add("Upload >>", null, this.btnUpload_Click);
            this.toolStrip.Items.Add("<< Download", null, this.btnDownload_Click);
            this.toolStrip.Items.Add("Refresh", null, this.btnRefresh_Click);
            this.toolStrip.Items.Add(new ToolStripSeparator());
            this.toolStrip.Items.Add("Mount as drive", null, (s, e) => MountButtonClick?.Invoke(this, e));
            this.toolStrip.Items.Add("Unmount", null, (s, e) => UnmountButtonClick?.Invoke(this, e));
            this.toolStrip.Items.Add("Open in Explorer", null, (s, e) => OpenExplorerButtonClick?.Invoke(this, e));
            this.toolStrip.Items.Add("Copy path", null, (s, e) => CopyToClipboardExplorerButtonClick?.Invoke(this, e));
            //
            // split
            //
            this.split.Dock = DockStyle.Fill;
            this.split.Panel1.Controls.Add(this.lvLocal);
            this.split.Panel1.Controls.Add(this.lblLocal);
            this.split.Panel2.Controls.Add(this.lvServer);
            this.split.Panel2.Controls.Add(this.lblServer);
            this.lvLocal.DoubleClick += new EventHandler(this.lvLocal_DoubleClick);
            this.lvServer.DoubleClick += new EventHandler(this.lvServer_DoubleClick);
            //
            // ExplorerDoublePane
            //
            // Own font: the page's tab control uses a 2.25 pt font to hide its tab headers.
            this.Font = new Font("Microsoft Sans Serif", 8.25F);
            this.Controls.Add(this.split);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.toolStrip);
            this.Size = new Size(800, 500);
            this.split.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
