/*
 * Queues, runs and tracks WebDAV uploads and downloads, keeping one TransferProgress record per
 * transfer in the shared TotalTransferProgress.Instance collection, keyed by Guid. The Add methods
 * and UpdateFile create records in Waiting status and call RunNext, which keeps starting tasks
 * until GetMinPriorityTaskToRun returns Guid.Empty. Each task walks sorted file and folder lists,
 * streams bytes, and updates CurrentFileReady; on finishing it calls RunNext again from its
 * finally block. Pause, resume and cancel change a record's status and close its WebStream. Resume
 * records where a transfer stopped, and the next walk skips items until it reaches that point.
 * TasksChanged tells listeners that records changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Threading;
using System.IO;
using System.Windows.Forms;
using System.Net;
using GalsaZa.WebDav.BrowserControl.Dialogs;
using GalsaZa.WebDAV.Client.Exceptions;
using System.Runtime.InteropServices;
using System.Web;

namespace GalsaZa.WebDav.BrowserControl
{
    // Inside the namespace, so that WebDAV names this alias and not the namespace GalsaZa.WebDAV.
    using WebDAV = GalsaZa.WebDAV.Client;

    /// <summary>
    /// Every member is static, so all callers share one queue and one set of records through
    /// TotalTransferProgress.Instance.
    /// </summary>
    internal static class TransferManager
    {
        /// <summary>
        /// Lower bound in bytes that GetBufferSize applies, so small transfers still read in chunks
        /// of at least 1000 bytes.
        /// </summary>
        private const int minBufferSize = 1000;

        /// <summary>
        /// Creates one upload record per local path, all aimed at the same server folder and
        /// sharing the same lock collection and author. Each record starts with TotalSize set to
        /// the combined size of every path in the array; Upload replaces it with the size of that
        /// record's own source once it starts.
        /// </summary>
        public static void AddUpTask(string[] files, WebDAV.IFolder curFolder, Control control, EmptyDelegate refreshPane, bool move, LockCollection locks, string author)
        {
            foreach (string uploadSource in files)
            {
                TransferProgress progress = new TransferProgress(TransferType.Upload, TransferStatus.Waiting);
                progress.UploadSource = uploadSource;

                // CurrentFileSize is filled only for a path that is an existing file; a folder
                // path leaves it at its default until SetNewCurrentFile runs during the upload.
                FileInfo fi = new FileInfo(uploadSource);
                if (fi.Exists)
                {
                    progress.CurrentFileSize = fi.Length;
                }

                
                progress.UploadTarget = curFolder;
                progress.ControlToRefresh = control;
                progress.RefreshPane = refreshPane;
                progress.Move = move;
                progress.TotalSize = GetTotalSize(files);
                progress.Locks = locks;
                progress.Author = author;

                TotalTransferProgress.Instance.Add(progress);
            }

            RunNext();
        }

        /// <summary>
        /// Creates one download record per server item. Building the records already talks to the
        /// server: GetTotalSize may list a whole folder tree, and SupportedFeaturesAsync asks
        /// whether ranged reads are possible. Because each item is awaited in turn, the queue
        /// receives records one by one, and RunNext runs once at the end.
        /// </summary>
        public static async Task AddDownTask(List<WebDAV.IHierarchyItem> items, String targetPath, bool execute)
        {
            foreach (WebDAV.IHierarchyItem sourceFile in items)
            {
                TransferProgress progress = new TransferProgress(TransferType.Download, TransferStatus.Waiting);
               
               
                progress.DownloadSource = sourceFile;
                progress.DownloadTarget = targetPath;
                progress.ExecuteAfterDownload = execute;


                progress.TotalSize = await GetTotalSize(new WebDAV.IHierarchyItem[] { sourceFile });

                // With exactly one item and a target that is not an existing directory, the target
                // is taken as the output file name. For example, a single file sent to
                // "C:\tmp\a.txt" is saved under that name; with two items the same path is treated
                // as a folder.
                if (items.Count == 1 && !Directory.Exists(targetPath))
                {
                    // Specifying target filename
                    progress.DownloadTargetFile = targetPath;
                }

                // The ResumableDownload flag is stored on the record before it is queued, so the
                // record is complete once it is added.
                progress.IsServerResumable = ((await progress.DownloadSource.SupportedFeaturesAsync()).Features & WebDAV.Features.ResumableDownload) != 0;

                TotalTransferProgress.Instance.Add(progress);
            }
            RunNext();
        }

        /// <summary>
        /// Queues an overwrite of one existing server file. UploadTargetFile is set and
        /// UploadTarget is not, so Upload takes its single-file branch rather than walking a
        /// folder.
        /// </summary>
        public static void UpdateFile(WebDAV.IFile resource, LockCollection locks, string filePath, Control control, EmptyDelegate refreshPane, string author)
        {
            TransferProgress progress = new TransferProgress(TransferType.Upload, TransferStatus.Waiting);
            progress.UploadSource = filePath;
            progress.UploadTargetFile = resource;

            // Update, not create
            progress.CurrentServerFile = resource;

            progress.ControlToRefresh = control;
            progress.RefreshPane = refreshPane;
            progress.Locks = locks;
            progress.Author = author;

            TotalTransferProgress.Instance.Add(progress);
            RunNext();
        }

       

        /// <summary>
        /// Unknown ids are ignored. Closing the stream interrupts the running read or write loop.
        /// RunNext then gives the freed slot to another waiting record.
        /// </summary>
        public static void PauseTask(Guid transferId)
        {
            if (!TotalTransferProgress.Instance.Exists(transferId))
            {
                return;
            }

            TotalTransferProgress.Instance[transferId].Status = TransferStatus.Paused;
            CloseStream(transferId);

            RunNext();
        }

        /// <summary>
        /// Saves the file the transfer was working on as StoppedOnDiskFile and StoppedOnServerFile,
        /// then requeues the record. When it restarts, the upload and download walks skip entries
        /// until they reach this saved point and continue from the byte count already transferred.
        /// </summary>
        public static void ResumeTask(Guid transferId)
        {
            if (!TotalTransferProgress.Instance.Exists(transferId))
            {
                return;
            }

            // These must be copied before the status changes, because the restarted walk reads the
            // Stopped fields to find where to continue.
            TotalTransferProgress.Instance[transferId].StoppedOnDiskFile = TotalTransferProgress.Instance[transferId].CurrentDiskFile;
            TotalTransferProgress.Instance[transferId].StoppedOnServerFile = TotalTransferProgress.Instance[transferId].CurrentServerFile;
            TotalTransferProgress.Instance[transferId].Status = TransferStatus.Waiting;
            RunNext();
        }

        /// <summary>
        /// Sets the record to Paused and closes its stream first, so the running loop stops
        /// touching the partial file. The partial server or disk file is then removed, and only
        /// after that is the record itself dropped, because RemoveNonFinished still reads it by id.
        /// </summary>
        public static async Task CancelTask(Guid transferId)
        {
            if (!TotalTransferProgress.Instance.Exists(transferId))
            {
                return;
            }

            TransferProgress fullPr = TotalTransferProgress.Instance[transferId];
            fullPr.Status = TransferStatus.Paused;
            CloseStream(transferId);
            // RemoveNonFinished looks the record up by transferId, so it has to run before
            // Instance.Remove.
            await TransferManager.RemoveNonFinished(transferId);
            TotalTransferProgress.Instance.Remove(transferId);

            if (fullPr.ControlToRefresh != null)
            {
                // Control.Invoke runs RefreshPane on the thread that owns the control, so the pane
                // can be refreshed from any calling thread.
                fullPr.ControlToRefresh.Invoke(fullPr.RefreshPane);
            }

            RunNext();
        }
        /// <summary>
        /// Raised with a null sender and null arguments. Handlers run synchronously on whichever
        /// thread calls CallTasksChanged, which can be a worker thread during transfers.
        /// </summary>
        public static event EventHandler TasksChanged;
        /// <summary>
        /// The concurrency limit handed to GetMinPriorityTaskToRun each time RunNext looks for
        /// another task to start.
        /// </summary>
        internal static int NumberOfSimultaneousTasks = 100;
        /// <summary>
        /// Raises TasksChanged even when the collection is empty, so listeners also see the last
        /// record disappear. Otherwise it starts every task that GetMinPriorityTaskToRun hands out,
        /// and exits the loop only when that call returns Guid.Empty.
        /// </summary>
        public static void RunNext()
        {
            if (TotalTransferProgress.Instance.IsEmpty())
            {
                CallTasksChanged();
                return;
            }

            while (true)
            {
                Guid id = TotalTransferProgress.Instance.GetMinPriorityTaskToRun(NumberOfSimultaneousTasks);
                if (id == Guid.Empty)
                {
                    break;
                }

                RunTask(id);
            }

            CallTasksChanged();
        }

        /// <summary>
        /// Starts a task without waiting for it. Uploads run as an async Task with a continuation.
        /// Downloads go through the asynchronous delegate BeginInvoke, whose callback only calls
        /// EndInvoke to complete that call.
        /// </summary>
        private static void RunTask(Guid transferId)
        {
            TransferProgress fullPr = TotalTransferProgress.Instance[transferId];
            switch (fullPr.Type)
            {
                case TransferType.Upload:
                    Upload(transferId).ContinueWith( t =>
                        {
                            // Upload catches its own exceptions, so a failed upload also usually
                            // ends as RanToCompletion and still refreshes the pane.
                            if (t.Status == TaskStatus.RanToCompletion)
                            {
                                // On Upload Complete
                                if (fullPr.ControlToRefresh != null)
                                {
                                    fullPr.ControlToRefresh.Invoke(fullPr.RefreshPane);
                                }
                            }
                        });
                    break;
                case TransferType.Download:
                    DownloadDelegate download = new DownloadDelegate(TransferManager.DownloadItems);
                    download.BeginInvoke(transferId, delegate(IAsyncResult result)
                    {
                        ((DownloadDelegate)result.AsyncState).EndInvoke(result);
                    }, download);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Removes the partial result of a cancelled transfer. For an upload, the partial server
        /// file is deleted using the record's locks. For a download, the partial disk file is
        /// deleted with retries.
        /// </summary>
        private async static Task RemoveNonFinished(Guid transferId)
        {
            switch (TotalTransferProgress.Instance[transferId].Type)
            {
                case TransferType.Upload:
                    WebDAV.IItemContent res = TotalTransferProgress.Instance[transferId].UnfinishedServerFile;
                    await RemoveServerFile(transferId, res);
                    break;
                case TransferType.Download:
                    string diskPath = TotalTransferProgress.Instance[transferId].UnfinishedDiskFile;
                    int tryDelete = 0;
                    bool busy;
                    if (diskPath != null)
                    {
                        // Up to 10 attempts, each preceded by a 100 ms sleep, so the wait lasts
                        // about one second in total and blocks the calling thread. An IOException,
                        // such as the file still being held open after the stream was closed,
                        // causes another attempt. If the 10th attempt also fails, an error is
                        // shown.
                        do
                        {
                            tryDelete++;
                            busy = false;
                            try
                            {
                                Thread.Sleep(100);
                                File.Delete(diskPath);
                            }
                            catch (IOException)
                            {
                                busy = true; // Waiting until file is free
                            }
                        }
                        while (busy && tryDelete < 10);
                        if (busy)
                            Informator.ShowError("Unfinished file can not be removed:\n" + diskPath);
                    }
                    break;
            }
        }


        /// <summary>
        /// A null partial resource means nothing was created on the server yet, so there is nothing
        /// to delete.
        /// </summary>
        private async static Task RemoveServerFile(Guid transferId, WebDAV.IItemContent partialResource)
        {
            if (partialResource == null)
            {
                return;
            }

            await ItemOperations.Delete(partialResource as WebDAV.IHierarchyItem, TotalTransferProgress.Instance[transferId].Locks);
        }
        /// <summary>
        /// Closing the record's WebStream is how pause and cancel stop a transfer in progress. A
        /// WebDavHttpException thrown while closing is swallowed so the pause or cancel still
        /// completes.
        /// </summary>
        private static void CloseStream(Guid transferId)
        {
            try
            {
                if (TotalTransferProgress.Instance.Exists(transferId) && 
                    TotalTransferProgress.Instance[transferId].WebStream != null)
                {
                    TotalTransferProgress.Instance[transferId].WebStream.Close();
                }
            }
            catch (WebDavHttpException) { }
        }

       

        private static void CallTasksChanged()
        {
            if (TasksChanged != null)
            {
                TasksChanged.Invoke(null, null);
            }
        }


        /// <summary>
        /// Downloads a set of items at once, outside the queue. The record is added straight away
        /// in Downloading status, and OverwriteAllYes is set so no overwrite dialog appears. The
        /// record is removed in finally whatever the outcome. A WebException whose status is
        /// ConnectionClosed is dropped without a message; any other WebDavException sets Error
        /// status and is shown.
        /// </summary>
        internal async static Task DownloadSync(string[] files, Dictionary<string, WebDAV.IHierarchyItem> fileUris)
        {
            TransferProgress progress = new TransferProgress(TransferType.Download, TransferStatus.Connecting);
            progress.TotalSize = await GetTotalSize(fileUris);
            progress.Status = TransferStatus.Downloading;
            progress.OverwriteAllYes = true;
            Guid transferId = TotalTransferProgress.Instance.Add(progress);

            try
            {
                await DownloadFilesAndFoldersSync(files, fileUris, transferId);
            }
            catch (KeyNotFoundException) { }
            catch (WebDavException ex)
            {
                Exception exInner = ex.InnerException ?? ex;
                if (!(exInner is WebException) ||
                    (exInner as WebException).Status != WebExceptionStatus.ConnectionClosed)
                {
                    progress.Status = TransferStatus.Error;
                    Informator.ShowError(exInner.Message);
                }
            }
            finally
            {
                TotalTransferProgress.Instance.Remove(transferId);
            }
        }

        /// <summary>
        /// Each key in files is a local target path that also serves as the key into fileUris.
        /// Files are passed straight to DownloadSingleFile with that path as the output name.
        /// Folders first have their children listed, one folder at a time, and their download tasks
        /// then run at the same time as the others until WhenAll finishes. An entry that is neither
        /// a file nor a folder is skipped. A path missing from fileUris throws
        /// KeyNotFoundException, which DownloadSync ignores.
        /// </summary>
        private async static Task DownloadFilesAndFoldersSync(string[] files, Dictionary<string, WebDAV.IHierarchyItem> fileUris, Guid transferId)
        {
            List<Task> downloadTasks = new List<Task>();
            foreach (string filePath in files)
            {
                WebDAV.IFile file = fileUris[filePath] as WebDAV.IFile;
                if (file != null)
                {
                    downloadTasks.Add(DownloadSingleFile(transferId, file, 0, filePath));
                }
                else
                {
                    WebDAV.IFolder folder = fileUris[filePath] as WebDAV.IFolder;
                    if (folder != null)
                    {
                        downloadTasks.Add(DownloadItems(await ItemOperations.GetChildren(folder), filePath, transferId));
                    }
                }
            }

            await Task.WhenAll(downloadTasks);
        }

       



        /// <summary>
        /// The id arrives as an object and is unboxed to a Guid. ShowDialog blocks the calling
        /// thread until the progress form closes.
        /// </summary>
        private static void StartProgress(object guid)
        {
            DownloadForm prForm = new DownloadForm((Guid)guid);
            prForm.ShowDialog();
        }

        /// <summary>
        /// Adds up server sizes for the values of the path-to-item map. The items are sized one
        /// after another, each possibly needing a server listing.
        /// </summary>
        private async static Task<long> GetTotalSize(Dictionary<string, WebDAV.IHierarchyItem> fileUris)
        {
            long totalSize = 0;
            foreach (var item in fileUris)
            {
                totalSize += await GetItemSize(item.Value);
            }
            return totalSize;
        }

        internal async static Task<long> GetTotalSize(IEnumerable<WebDAV.IHierarchyItem> files)
        {
            long totalSize = 0;
            foreach (var file in files)
            {
                totalSize += await GetItemSize(file);
            }
            return totalSize;
        }

        /// <summary>
        /// A content item counts its ContentLength, a folder counts the total of its whole subtree,
        /// and any other item counts zero.
        /// </summary>
        internal async static Task<long> GetItemSize(WebDAV.IHierarchyItem fileUri)
        {
            long size = 0;

            WebDAV.IItemContent iFile = fileUri as WebDAV.IItemContent;
            if (iFile != null)
            {
                size += iFile.ContentLength;
            }
            else if (fileUri is WebDAV.IFolder)
            {
                size += await CountDirSize(fileUri as WebDAV.IFolder);
            }

            
            return size;
        }

        /// <summary>
        /// Tries a single deep listing first. Only content items are added up, because a deep
        /// listing already includes files inside subfolders and folders have no length of their
        /// own. When the deep listing returns null, the size is worked out by listing one folder at
        /// a time.
        /// </summary>
        private async static Task<long> CountDirSize(WebDAV.IFolder dir) 
        {
            long size = 0;

            WebDAV.IHierarchyItem[] children = await ItemOperations.GetChildrenDeep(dir);
            
            if (children != null)
            {
                foreach (WebDAV.IHierarchyItem child in children)
                {
                    WebDAV.IItemContent file = child as WebDAV.IItemContent;
                    if (file != null)
                    {
                        size += file.ContentLength;
                    }
                }
            }
            else
            { 
                size = await CountDirSizeNonDeep(dir);
            }

            return size;
        }

        /// <summary>
        /// Recursive fallback that lists each folder separately. Content items add their length,
        /// and every other child is treated as a folder and descended into.
        /// </summary>
        private async static Task<long> CountDirSizeNonDeep(WebDAV.IFolder dir)
        { 
            long size = 0;

            IEnumerable<WebDAV.IHierarchyItem> children = await ItemOperations.GetChildren(dir);

            foreach (WebDAV.IHierarchyItem child in children)
            {
                WebDAV.IItemContent file = child as WebDAV.IItemContent;
                if (file != null)
                {
                    size += file.ContentLength;
                }
                else
                {
                    size += await CountDirSizeNonDeep(child as WebDAV.IFolder);
                }
            }

            return size;
        }

        private static long GetTotalSize(string path)
        {
            return GetTotalSize(new string[] {path});
        }

        /// <summary>
        /// Local counterpart of the server sizing. Example: a file of 10 bytes plus a folder
        /// holding a.txt (5 bytes) and sub\b.txt (7 bytes) gives 10 + 12 = 22. A path that is
        /// neither an existing file nor an existing folder adds nothing.
        /// </summary>
        private static long GetTotalSize(IEnumerable<string> files)
        {
            long totalSize = 0;
            foreach (var file in files)
            {
                if (File.Exists(file))
                {
                    FileInfo fi = new FileInfo(file);
                    totalSize += fi.Length;
                }
                else if (Directory.Exists(file))
                {
                    totalSize += CountDirSize(file);
                }
            }
            return totalSize;
        }

        /// <summary>
        /// Walks the directory tree recursively, adding each file's length and then each
        /// subfolder's total. Exceptions from Directory.GetFiles or GetDirectories, such as access
        /// denied, are passed up to the caller.
        /// </summary>
        private static long CountDirSize(string dirName)
        {
            long size = 0;

            string[] dirs = Directory.GetDirectories(dirName);
            string[] files = Directory.GetFiles(dirName);
            foreach (string filePath in files)
            {
                FileInfo fi = new FileInfo(filePath);
                size += fi.Length;
            }

            foreach (string dir in dirs)
            {
                size += CountDirSize(dir);
            }
            return size;
        }

        /// <summary>
        /// Runs one upload record from start to finish. Status becomes Uploading before the first
        /// await, so by the time RunNext's loop asks for its next id, this record already reports
        /// as running. The source is split into a file list or a folder list. A source that no
        /// longer exists leaves both lists empty, so nothing is sent. The record is then removed if
        /// it is still in progress.
        /// </summary>
        internal static async Task Upload(Guid transferId)
        {
            try
            {
                var tp = TotalTransferProgress.Instance[transferId];
                TotalTransferProgress.Instance[transferId].Status = TransferStatus.Uploading;
                TotalTransferProgress.Instance[transferId].TotalSize = GetTotalSize(tp.UploadSource);

                string uploadSource = tp.UploadSource;
                List<string> files = new List<string>();
                List<string> folders = new List<string>();

                if (File.Exists(uploadSource))
                {
                    files.Add(uploadSource);
                }
                else if (Directory.Exists(uploadSource))
                {
                    folders.Add(uploadSource);
                }

                // UploadTarget is set by AddUpTask for uploads into a folder. UploadTargetFile is
                // set by UpdateFile to overwrite one existing server file.
                if (tp.UploadTarget != null)
                {
                    await UploadFilesAndFolders(tp.UploadTarget, files, folders, transferId);
                }
                else if (tp.UploadTargetFile != null)
                {
                    await TransferManager.UploadSingleFile(transferId, tp.SourcePath, tp.UploadTargetFile, tp.Locks, tp.CurrentFileReady, tp.Author);
                }

                // The record is removed only if IsInProgress still reports it. A record that
                // IsInProgress no longer reports stays in the collection with whatever status it
                // was given.
                if (TotalTransferProgress.Instance.IsInProgress(transferId))
                {
                    TotalTransferProgress.Instance.Remove(transferId);
                }
            }
            catch (KeyNotFoundException) { }     // Cancelled
            catch (WebDAV.Exceptions.StreamClosedException)
            {
            }
            catch (Exception exc)
            {
                string notCorr = string.Empty;

                if (TotalTransferProgress.Instance.Exists(transferId))
                {
                    TotalTransferProgress.Instance[transferId].Status = TransferStatus.Error;
                    if (TotalTransferProgress.Instance[transferId].CurrentDiskFile != null)
                    {
                        notCorr = "\"" + Path.GetFileName(TotalTransferProgress.Instance[transferId].CurrentDiskFile) + "\":" + Environment.NewLine;
                    }
                }

                Exception exInner = exc.InnerException ?? exc;
                Informator.ShowError(notCorr + exInner.Message);
            }
            finally
            {
                // Runs on every outcome, so a finished, failed or cancelled upload always frees
                // its slot for the next waiting record.
                RunNext();
            }
        }


       

        /// <summary>
        /// Uploads the given files, then the given folders, into targetFolder, and calls itself for
        /// each subfolder. Both lists are sorted so that files are always visited in the same
        /// order. Resume depends on this: it compares each path with StoppedOnDiskFile to tell
        /// whether that file comes before, at, or after the point where the transfer stopped.
        /// Folder errors are collected and shown together at the end of each call.
        /// </summary>
        private async static Task UploadFilesAndFolders(WebDAV.IFolder targetFolder, List<string> files, List<string> folders, Guid transferId)
        {
            files.Sort();
            folders.Sort();

            TransferProgress tp = TotalTransferProgress.Instance[transferId];
            Dictionary<string, string> errors = new Dictionary<string, string>();
            foreach (string filePath in files)
            {
                bool overwrite = true;
                long uploadedBytes = 0;
                WebDAV.IItemContent resource = null;
                int currentName;

                // Resuming
                bool resuming = false;
                if (tp.StoppedOnServerFile != null)
                {
                    // Resuming
                    currentName = string.Compare(tp.StoppedOnDiskFile, filePath, true);
                    if (currentName > 0)
                    {
                        continue;
                    }

                    if (currentName < 0)
                    {
                        // Sudden stop
                        if (tp.CurrentFileReady != tp.CurrentFileSize)
                        {
                            errors.Add(tp.StoppedOnDiskFile, "File not found.");
                            if (tp.StoppedOnServerFile != null)
                            {
                                await ItemOperations.Delete(tp.StoppedOnServerFile as WebDAV.IHierarchyItem, tp.Locks);
                            }
                        }
                        // Completion
                        else if (tp.StoppedOnServerFile != null)
                        {
                            WebDAV.IFile iFile = (WebDAV.IFile)tp.StoppedOnServerFile;
                         
                            await AutoUnlockCheckin(
                                tp.Author, (tp.AutoCheckouted != iFile.Href.AbsolutePath), (tp.AutoLocked != iFile.Href.AbsolutePath), iFile, iFile.VersionControlled, tp.Locks);
                        }
                    }
                    else
                    {
                        // Resumes the stopped file. The number of bytes already on the server
                        // comes from the resumable-upload query when the server supports it, and
                        // otherwise from the refreshed ContentLength.
                        resuming = true;
                        resource = tp.StoppedOnServerFile;
                        if (tp.IsServerResumable)
                        {
                            uploadedBytes = await resource.ResumableUpload.GetBytesUploadedAsync();
                        }
                        else
                        {
                            await (resource as WebDAV.IHierarchyItem).RefreshAsync();
                            uploadedBytes = resource.ContentLength;
                        }
                    }
                    // Clearing both markers means resume handling runs only once; every later file
                    // in the walk is treated as a new upload.
                    tp.StoppedOnServerFile = null;
                    tp.StoppedOnDiskFile = null;
                }

                string fileName = Path.GetFileName(filePath);

                // Определяем есть ли у текущей папки, папка с именем экземпляра
                bool isFolderHas = (await targetFolder.GetChildrenAsync()).Any(ch => ch.DisplayName == fileName);

                // The overwrite question is asked only for a new upload whose name already exists
                // and when no "all" answer has been given yet. Status is set to Paused while the
                // dialog is open. Retry means yes to all, Ignore means no to all, and Cancel
                // removes the record and stops the walk.
                if (!resuming && isFolderHas)
                {
                    // Файл существовал
                    if (uploadedBytes == 0 && !(tp.OverwriteAllYes || tp.OverwriteAllNo))
                    {
                        tp.Status = TransferStatus.Paused;
                        OverwriteDialog overwriteDialog = new OverwriteDialog(fileName, targetFolder.Href.AbsolutePath);
                        switch (overwriteDialog.ShowDialog())
                        {
                            case DialogResult.Retry:   // Yes, all
                                tp.OverwriteAllYes = true;
                                break;
                            case DialogResult.Ignore:  // No, all
                                tp.OverwriteAllNo = true;
                                break;
                            case DialogResult.Cancel:  // Cancel
                                TotalTransferProgress.Instance.Remove(transferId);
                                return;
                            case DialogResult.Yes:     // Yes
                                overwrite = true;
                                break;
                            case DialogResult.No:      // No
                                overwrite = false;
                                break;
                        }
                        tp.Status = TransferStatus.Uploading;
                    }

                    if (tp.OverwriteAllNo)
                    {
                        overwrite = false;
                    }

                    // Overwriting reuses the existing server file. When the answer is no, resource
                    // stays null and the upload step that follows is skipped, because overwrite is
                    // false and OverwriteAllYes is not set.
                    if (overwrite)
                    {
                        resource = await targetFolder.GetFileAsync(fileName);
                    }
                }
                else if (resource == null)
                {
                    // Reached for a name that does not exist yet, and not while resuming, because
                    // resuming has already set resource.
                    resource = await targetFolder.CreateFileAsync(fileName);
                }

                if (overwrite || tp.OverwriteAllYes)
                {
                    // Checked just before sending, so a pause or cancel given while the dialog was
                    // open or during earlier files stops the walk here.
                    if (!TotalTransferProgress.Instance.IsInProgress(transferId))
                    { 
                        return; 
                    }
                    
                    FileInfo fi = new FileInfo(filePath);
                    // A file is skipped when the server already holds all of it, except for empty
                    // files, which are always sent. For example, a 100-byte file resumed with 100
                    // bytes uploaded is skipped, while a 0-byte file still passes because of the
                    // length check.
                    if (uploadedBytes < fi.Length || fi.Length == 0)
                    {
                        await TransferManager.UploadSingleFile(transferId, filePath, resource, tp.Locks, uploadedBytes, tp.Author);
                    }
                }

                resource = null;
            }

            foreach (string filePath in folders)
            {
                if (Directory.Exists(filePath))
                {
                    string folderName = Path.GetFileName(filePath);
                    WebDAV.IFolder newFolder = null;
                    try
                    {
                        try
                        {
                            // Folder creation is tried first. MethodNotAllowedException is taken
                            // to mean the folder already exists, and that folder is used instead.
                            // Any other error is recorded under the folder name and its subtree is
                            // skipped.
                            newFolder = await targetFolder.CreateFolderAsync(folderName);
                        }

                        //Папка уже существует
                        catch (GalsaZa.WebDAV.Client.Exceptions.MethodNotAllowedException)
                        {
                            newFolder = await targetFolder.GetFolderAsync(folderName);
                        }
                    }
                    catch(Exception exc)
                    {
                        errors.Add(folderName, exc.Message);
                    }

                    if (newFolder != null)
                    {
                        List<string> innerFiles = new List<string>(Directory.GetFiles(filePath));
                        List<string> subDirectories = new List<string>(Directory.GetDirectories(filePath));
                        // The recursion shares this transfer's record, so resume markers, "all"
                        // answers and the stop check carry across the whole folder tree.
                        await UploadFilesAndFolders(newFolder, innerFiles, subDirectories, transferId);

                        if (!TotalTransferProgress.Instance.IsInProgress(transferId))
                        {
                            return;
                        }

                        if (tp.Move && !Directory.EnumerateFileSystemEntries(filePath).Any())
                        {
                            try
                            {
                                // In move mode, the local folder is deleted only after its whole
                                // subtree was processed, and only when nothing is left in it, so
                                // files that were not uploaded stay.
                                Directory.Delete(filePath, true);
                            }
                            catch (Exception ex)
                            {
                                Informator.ShowError("Directory could not be deleted:\n" + filePath + "\n" + ex.Message);
                            }
                        }

                        newFolder = null;
                    }
                }
            }

            if (errors.Count > 0)
            {
                AccumulativeErrorDialog aed = new AccumulativeErrorDialog(errors);
                aed.ShowDialog();
            }
        }
        /// <summary>
        /// Sends one local file into one server file, from uploadedBytes to the end. When resuming,
        /// the lock and check-out flags are worked out from the record's AutoLocked and
        /// AutoCheckouted paths. For a new upload they come from the file's current state. These
        /// flags decide, at the end, whether AutoUnlockCheckin releases the lock or checks the file
        /// in.
        /// </summary>
        private async static Task UploadSingleFile(Guid transferId, string filePath, WebDAV.IItemContent resource, LockCollection locks, long uploadedBytes, string author)
        {
            //File to upload
            FileInfo fi = new FileInfo(filePath);

            WebDAV.IFile ifile = (WebDAV.IFile)resource;

            string lockToken = null;
            bool verControlled;
            bool checkedOut;
            bool locked;

            if (uploadedBytes > 0)
            {

                // The flag is true unless this transfer locked the file itself. A true value tells
                // AutoUnlockCheckin to leave the lock in place.
                locked = TotalTransferProgress.Instance[transferId].AutoLocked != ifile.Href.AbsolutePath;
                verControlled = ifile.VersionControlled;
                checkedOut = TotalTransferProgress.Instance[transferId].AutoCheckouted != ifile.Href.AbsolutePath;

                if (ifile.ActiveLocks.Length != 0)
                {
                    // An existing lock's token is looked up in the caller's lock collection so
                    // that the writes can send it.
                    lockToken = locks[ifile];
                }
            }
            else
            {
                AutoLockCheckout(locks, author, out lockToken, ref ifile, out verControlled, out checkedOut, out locked, transferId);
            }
            
            WebDAV.OptionsInfo opts = null;
            try
            {
                opts = await ifile.SupportedFeaturesAsync();
            }
            catch (WebDAV.Exceptions.BadRequestException brx)
            {
                // An OPTIONS request rejected with BadRequest for a URL longer than 256 characters
                // is replaced with a fixed OptionsInfo built with Class1, so the upload goes on.
                // Any other BadRequestException is thrown again.
                if (brx.HttpMethod == "OPTIONS" && brx.Uri.AbsoluteUri.Length > 256)
                {
                    opts = new WebDAV.OptionsInfo(WebDAV.Features.Class1, true, true);
                }
                else
                {
                    throw;
                }
            }

            TotalTransferProgress.Instance[transferId].IsServerResumable =
                (opts.Features & WebDAV.Features.ResumableUpload) != 0;
            TotalTransferProgress.Instance[transferId].IisServer = opts.IisServer;
            // The record points at this file before any bytes are sent. UnfinishedServerFile lets
            // CancelTask delete the partial server file, and CallTasksChanged lets listeners show
            // the new current file.
            TotalTransferProgress.Instance.SetNewCurrentFile(transferId, resource, filePath, fi.Length, TransferStatus.Uploading);
            TotalTransferProgress.Instance[transferId].UnfinishedServerFile = resource;
            TransferManager.CallTasksChanged();
            long fileSize = fi.Length;
            long maxPart = long.MaxValue;

            // Sends everything from the resume offset to the end in one write call. For example, a
            // 1000-byte file resumed at 400 sends 600 bytes starting at offset 400.
            if (fileSize < maxPart)
            {
                // Upload in one piece.
                await SendFileContent(fi, uploadedBytes, fileSize - uploadedBytes, fileSize, transferId, lockToken, resource);
            }
            else if (TotalTransferProgress.Instance[transferId].IsServerResumable)
            {
                // Must be resumable to upload large files!!!

                long partsNumber = fileSize / maxPart + 1;  //+1 т.к. и остаток считаем отдельно
                long partSize = fileSize / partsNumber;

                for (int i = 1; i < partsNumber; i++)
                {
                    try
                    {
                        await SendFileContent(fi, uploadedBytes, partSize, fileSize, transferId, lockToken, resource);
                    }
                    catch (WebDAV.Exceptions.ResumeIncompleteException) { }
                    uploadedBytes += partSize;
                }

                await SendFileContent(fi, uploadedBytes, fileSize - uploadedBytes, fileSize, transferId, lockToken, resource);
            }
            else
            {
                
                Informator.ShowError("IIS does not support upload of files over 2Gb.\nIf you run IT Hit WebDAV Server Engine implement Resumable Upload feature on server side.");

                await RemoveServerFile(transferId, resource);
                ifile = null;
            }

            // Closes this file on the record, then in move mode deletes the local copy. A failed
            // delete is only reported, and the walk goes on.
            TotalTransferProgress.Instance.FinishCurrentFile(transferId);

            if (TotalTransferProgress.Instance[transferId].Move)
            {
                try
                {
                    fi.Delete();
                }
                catch (Exception ex)
                {
                    Informator.ShowError("File could not be deleted:\n" + fi.Name + "\n" + ex.Message);
                }
            }

            // A paused upload keeps its lock and check-out, so a later resume can keep writing to
            // the same server file.
            if (TotalTransferProgress.Instance[transferId].Status != TransferStatus.Paused)
            {
                await AutoUnlockCheckin(author, checkedOut, locked, ifile, verControlled, locks);
            }
        }

        /// <summary>
        /// Writes toUpload bytes of the local file, starting at uploadedBytes, through the
        /// resumable-upload stream. The output stream is stored as WebStream so that pause or
        /// cancel can close it. The loop also stops by itself when the stream can no longer write
        /// or the record is no longer processing.
        /// </summary>
        private static async Task SendFileContent(FileInfo fi, long uploadedBytes, long toUpload, long fileSize, Guid transferId, string lockToken, WebDAV.IItemContent resource)
        {
            await resource.ResumableUpload.WriteStreamAsync(async delegate(Stream outputStream)
            {
                byte[] buffer = new byte[1048576];
                int input = 0;
                using (FileStream fs = fi.OpenRead())
                {
                    TotalTransferProgress.Instance[transferId].WebStream = outputStream;

                    // Reads are limited to the computed chunk size, even though the buffer itself
                    // holds 1 MiB.
                    int bufferSize = GetBufferSize(toUpload);
                    long alreadyRead = 0;
                    fs.Position = uploadedBytes;

                    DateTime lastbarUpdating = DateTime.Now;
                    // Read runs before the byte-count test, so one more read may happen after
                    // toUpload is reached; its data is not written.
                    while ((input = fs.Read(buffer, 0, bufferSize)) > 0  && alreadyRead < toUpload)
                    {
                        if (!outputStream.CanWrite || !TotalTransferProgress.Instance[transferId].IsProcessing)
                        {
                            break;
                        }
                        outputStream.Write(buffer, 0, input);
                        alreadyRead += input;
                        // CurrentFileReady holds the absolute offset in the file, not the bytes
                        // sent in this call, so progress continues correctly after a resume.
                        TotalTransferProgress.Instance[transferId].CurrentFileReady = uploadedBytes + alreadyRead;

                        //Таким образом определяем последний проход цикла
                        int left = (int)(toUpload - alreadyRead);
                        // The last read is shrunk so that exactly toUpload bytes are written. For
                        // example, with toUpload 2500 the chunk size is 1000: after reads of 1000
                        // and 1000, 500 bytes are left, the chunk becomes 500, and the next read
                        // sends the last 500 bytes.
                        if (left < bufferSize && left > 0)
                        {
                            bufferSize = left;
                        }

                        // Listeners are told about progress at most about once per second, not
                        // after every chunk.
                        if (DateTime.Now - lastbarUpdating > TimeSpan.FromSeconds(1))
                        {
                            TransferManager.CallTasksChanged();
                            lastbarUpdating = DateTime.Now;
                        }
                    }
                }
            }, uploadedBytes, toUpload, fileSize, null, lockToken);
        }

        /// <summary>
        /// Undoes only what the upload itself took. The file is refreshed first so the live
        /// CheckedOut and ActiveLocks values are used. A version-controlled file that was not
        /// checked out beforehand, but is now, gets checked in, and the new version is tagged with
        /// "Auto checkin" and the author. A lock that was not held beforehand is released and its
        /// token dropped from the collection. A null file does nothing.
        /// </summary>
        private async static Task AutoUnlockCheckin(string author, bool checkedOut, bool locked, WebDAV.IFile res, bool verControlled, LockCollection locks)
        {
            if (res != null)
            {
                await res.RefreshAsync();

                string lockToken = locks[res];
                if (verControlled && !checkedOut && res.CheckedOut)
                {
                    object item = await ItemOperations.Checkin(res, lockToken) as WebDAV.IVersion;
                    WebDAV.IVersion version = item as WebDAV.IVersion;
                    if (version != null)
                    {
                        await version.SetCommentAndAuthorAsync("Auto checkin", author);
                    }
                    else if(item != null)
                    {
                        FileLogger.WriteMessage(item.ToString());
                    }
                }

                if (res.ActiveLocks.Length != 0 && !locked && lockToken != null)
                {
                    await ItemOperations.Unlock(res, lockToken);
                    locks.Remove(res);
                }
            }
        }

        /// <summary>
        /// Records the file's state before a new upload: whether it has any active lock, whether it
        /// is version-controlled, and whether it is checked out (true only for a version-controlled
        /// file that is). No lock or check-out is taken here. For a file that is already locked,
        /// its token is taken from the collection; with a null collection the token is null.
        /// </summary>
        private static void AutoLockCheckout(LockCollection locks, string author, out string lockToken, ref WebDAV.IFile resource, out bool verControlled, out bool checkedOut, out bool locked, Guid transferId)
        {
            resource.RefreshAsync();
            locked = resource.ActiveLocks.Length != 0;
            verControlled = resource.VersionControlled;
            checkedOut = verControlled && resource.CheckedOut;
            lockToken = null;

            if (locked)
            {
                lockToken = locks?[resource];
            }
        }

        /// <summary>
        /// Returns true when the file lists the given scope among its supported lock scopes, and
        /// false otherwise, including when the list is empty.
        /// </summary>
        private static bool SupportsLockScope(WebDAV.IFile resource, WebDAV.LockScope scope)
        {
            foreach (var lockScope in resource.SupportedLock)
            {
                if (lockScope == scope)
                {
                    return true;
                }
            }
            return false;
        }

       

        /// <summary>
        /// Chunk size is a quarter of the size, kept between 1000 and 1048576 bytes. Examples: 400
        /// gives 100, raised to 1000; 10,000 gives 2500; 100 MB gives 1048576. A size of zero gives
        /// 1000.
        /// </summary>
        private static int GetBufferSize(long fileSize)
        {
            long size = fileSize / 4;
            if (size < minBufferSize)
            {
                size = minBufferSize;
            }
            return (int)(size> 1048576? 1048576 : size);
        }

        /// <summary>
        /// Entry point for a queued download, started by RunTask through the delegate. It
        /// recomputes the total size and sets Downloading status. A single named target file gets
        /// OverwriteAllYes, because that name was already chosen when the task was added. The
        /// handlers and finally block work as in Upload, except that the error prefix is the server
        /// item's display name.
        /// </summary>
        internal async static Task DownloadItems(Guid transferId)
        {
            try
            {
                TransferProgress tp = TotalTransferProgress.Instance[transferId];
                WebDAV.IHierarchyItem[] source = new WebDAV.IHierarchyItem[] { tp.DownloadSource };
                TotalTransferProgress.Instance[transferId].TotalSize = await GetTotalSize(source);
                TotalTransferProgress.Instance[transferId].Status = TransferStatus.Downloading;

                if (tp.DownloadTargetFile != null)
                {
                    tp.OverwriteAllYes = true;
                    await DownloadItems(source, tp.DownloadTargetFile, transferId);
                }
                else
                {
                    await DownloadItems(source, tp.DownloadTarget, transferId);
                }

                if (TotalTransferProgress.Instance.IsInProgress(transferId))
                {
                    TotalTransferProgress.Instance.Remove(transferId);
                }
            }
            catch (KeyNotFoundException) { } //Cancelled
            catch (WebDAV.Exceptions.StreamClosedException)
            {
                //Такого типа исключения скорее всего будут при обрыве соединения.
            }
            catch (Exception exc)
            {
                string notCorr = string.Empty;

                if (TotalTransferProgress.Instance.Exists(transferId))
                {
                    TotalTransferProgress.Instance[transferId].Status = TransferStatus.Error;
                    if (TotalTransferProgress.Instance[transferId].CurrentServerFile != null)
                    {
                        notCorr = "\"" + (TotalTransferProgress.Instance[transferId].CurrentServerFile as WebDAV.IHierarchyItem).DisplayName + "\":" + Environment.NewLine;
                    }
                }

                Exception exInner = exc.InnerException ?? exc;
                Informator.ShowError(notCorr + exInner.Message);
            }
            finally
            {
                RunNext();
            }
        }

        /// <summary>
        /// Downloads files first, then folders, each in display-name order, so that a resumed walk
        /// reaches items in the same order as before. A repeated display name at one level makes
        /// SortedList.Add throw, and the error is reported by the caller's handler. Any item that
        /// is not content is cast to IFolder, which is why folder entries are checked for null.
        /// </summary>
        private async static Task DownloadItems(IEnumerable<WebDAV.IHierarchyItem> items, string targetPath, Guid transferId)
        {
            SortedList<string, WebDAV.IItemContent> files = new SortedList<string, WebDAV.IItemContent>();
            SortedList<string, WebDAV.IFolder> folders = new SortedList<string, WebDAV.IFolder>();

            foreach (WebDAV.IHierarchyItem item in items)
            {
                WebDAV.IItemContent file = item as WebDAV.IItemContent;
                if (file != null)
                {
                    files.Add(item.DisplayName, file);
                }
                else
                {
                    folders.Add(item.DisplayName, item as WebDAV.IFolder);
                }
            }

            foreach (var file in files)
            {
                long downloadedBytes = 0;
                WebDAV.IItemContent resource = file.Value;

                // While a resume point is set, files whose href path differs from the stopped
                // server file are skipped. At the match, both markers are cleared and the existing
                // local file length becomes the start offset. For example, if the transfer stopped
                // at b.bin with 300 bytes on disk, a.bin is skipped, b.bin continues at 300, and
                // later files start from zero.
                if (TotalTransferProgress.Instance[transferId].StoppedOnDiskFile != null)
                {
                    if ((TotalTransferProgress.Instance[transferId].StoppedOnServerFile as WebDAV.IHierarchyItem).Href.AbsolutePath != (resource as WebDAV.IHierarchyItem).Href.AbsolutePath)
                        continue;

                    string diskPath = TotalTransferProgress.Instance[transferId].StoppedOnDiskFile;
                    TotalTransferProgress.Instance[transferId].StoppedOnServerFile = null;
                    TotalTransferProgress.Instance[transferId].StoppedOnDiskFile = null;
                   
                    FileInfo fi = new FileInfo(diskPath);
                    downloadedBytes = fi.Length;

                }
                if (TotalTransferProgress.Instance[transferId].DownloadTargetFile != null)
                {
                    await DownloadSingleFile(transferId, resource, downloadedBytes, TotalTransferProgress.Instance[transferId].DownloadTargetFile);
                }
                else
                {
                    await DownloadSingleFile(transferId, resource, targetPath, downloadedBytes);
                }
            }
            foreach (var folder in folders)
            {
                if (folder.Value != null)
                {
                    WebDAV.IFolder resource = folder.Value;

                    // Each server folder gets a local folder whose name passes through
                    // PrepareDirName and CombineWithinFolder. CreateDirectory also succeeds when
                    // the folder already exists, so a resumed walk reuses it.
                    DirectoryInfo di = Directory.CreateDirectory(CombineWithinFolder(targetPath, PrepareDirName(resource)));
                    await DownloadItems(await ItemOperations.GetChildren(resource), di.FullName, transferId);
                }
            }
        }

        /// <summary>
        /// Replaces ':' and '/' with '_', so "a:b/c" becomes "a_b_c". An empty or null display name
        /// gets a random name instead. Other characters are left as they are; CombineWithinFolder
        /// checks where the result actually points.
        /// </summary>
        private static string PrepareDirName(WebDAV.IFolder folder)
        {
            string displayName = folder.DisplayName;
            if (!String.IsNullOrEmpty(displayName))
            {
                displayName = displayName.Replace(':', '_').Replace('/', '_');
            }
            else
            {
                displayName = Path.GetRandomFileName();
            }

            return displayName;
        }

        /// <summary>
        /// Rejects a name whose fully resolved path does not lie below the folder. The comparison
        /// uses a trailing separator and ignores case. For example, folder "C:\dl" with name "..\x"
        /// resolves to "C:\x", which does not start with "C:\dl\", so an IOException is thrown. A
        /// rooted name, "." and ".." are rejected the same way. The value returned is the plain
        /// Path.Combine result, not the resolved path.
        /// </summary>
        private static string CombineWithinFolder(string folderPath, string name)
        {
            string folderFull = Path.GetFullPath(string.IsNullOrEmpty(folderPath) ? "." : folderPath);
            string prefix = folderFull.EndsWith(Path.DirectorySeparatorChar.ToString()) ? folderFull : folderFull + Path.DirectorySeparatorChar;
            string combinedFull = Path.GetFullPath(Path.Combine(folderFull, name));
            if (!combinedFull.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
            {
                throw new IOException("Item name \"" + name + "\" resolves outside of folder:\n" + folderPath);
            }

            return Path.Combine(folderPath, name);
        }

        /// <summary>
        /// An existing directory as the target gets the item's display name added after the same
        /// check. Any other target path is used directly as the output file.
        /// </summary>
        private async static Task DownloadSingleFile(Guid transferId, WebDAV.IItemContent resource, string targetPath, long downloadedBytes)
        {
            string targetFilePath =
                Directory.Exists(targetPath) ?
                    CombineWithinFolder(targetPath, (resource as WebDAV.IHierarchyItem).DisplayName) :
                    targetPath;

            await DownloadSingleFile(transferId, resource, downloadedBytes, targetFilePath);
        }

        /// <summary>
        /// Downloads one item from downloadedBytes onward into targetFilePath. A snapshot of the
        /// record is taken before the overwrite dialog, while the dialog's answers go to the live
        /// record. For example, Ignore sets the live OverwriteAllNo, which turns overwrite off and
        /// skips this file. Retry leaves overwrite true, so this file is still written.
        /// </summary>
        private async static Task DownloadSingleFile(Guid transferId, WebDAV.IItemContent resource, long downloadedBytes, string targetFilePath)
        {
            TotalTransferProgress.Instance.SetNewCurrentFile(transferId, resource, targetFilePath, resource.ContentLength, TransferStatus.Downloading);
            TransferManager.CallTasksChanged();

            // проверяем не существует ли уже файл с таким именем
            bool overwrite = true;

            TransferProgress tpClone = (TransferProgress)TotalTransferProgress.Instance[transferId].Clone();
            // The question is asked only for an existing file on a fresh download that has no
            // "all" answer. A resumed download always continues the existing file.
            if (File.Exists(targetFilePath) && downloadedBytes == 0 && !(tpClone.OverwriteAllYes || tpClone.OverwriteAllNo))
            {
                OverwriteDialog ovr = new OverwriteDialog(
                    Path.GetFileName(targetFilePath), Path.GetDirectoryName(targetFilePath));
                switch (ovr.ShowDialog())
                {
                    case DialogResult.Retry:   // Yes, all
                        TotalTransferProgress.Instance[transferId].OverwriteAllYes = true;
                        break;
                    case DialogResult.Ignore:  // No, all
                        TotalTransferProgress.Instance[transferId].OverwriteAllNo = true;
                        break;
                    case DialogResult.Cancel:  // Cancel
                        TotalTransferProgress.Instance.Remove(transferId);
                        return;
                    case DialogResult.Yes:     // Yes
                        overwrite = true;
                        break;
                    case DialogResult.No:      // No
                        overwrite = false;
                        break;
                }
            }

            if (TotalTransferProgress.Instance[transferId].OverwriteAllNo)
            {
                overwrite = false;
            }

            if (overwrite || tpClone.OverwriteAllYes)
            {
                WebDAV.IFile iFile = resource as WebDAV.IFile;

                if (iFile != null)
                {
                    await ItemOperations.RefreshAsync(iFile);
                }

                // Requests only the remaining byte range. File.Create empties a file for a fresh
                // download, while OpenWrite keeps the bytes already written when resuming.
                // UnfinishedDiskFile and WebStream are set so that cancel can delete the file and
                // pause can close the stream.
                using (Stream stream = await resource.GetReadStreamAsync(downloadedBytes, resource.ContentLength - downloadedBytes))
                {
                    using (var fs = downloadedBytes == 0 ? File.Create(targetFilePath) : File.OpenWrite(targetFilePath))
                    {
                        TotalTransferProgress.Instance[transferId].UnfinishedDiskFile = targetFilePath;
                        TotalTransferProgress.Instance[transferId].WebStream = stream;
                        var bufferSize = GetBufferSize(resource.ContentLength);
                        byte[] buffer = new byte[bufferSize];
                        int bytesRead;
                        long readAll = downloadedBytes;
                        
                        // Writes continue at the resume offset. A fresh download starts from an
                        // emptied file, a resumed one keeps the bytes it has.
                        fs.Position = downloadedBytes;
                        // Reads until the server stream returns 0. CurrentFileReady holds the
                        // absolute count, including the bytes from before the resume.
                        while ((bytesRead = stream.Read(buffer, 0, bufferSize)) > 0)
                        {
                            fs.Write(buffer, 0, bytesRead);
                            readAll += bytesRead;
                            TotalTransferProgress.Instance[transferId].CurrentFileReady = readAll;
                        }
                    }
                }

            }

            // Also runs for a file that was skipped by a no-overwrite answer, so that file is
            // still closed on the record.
            TotalTransferProgress.Instance.FinishCurrentFile(transferId);

            if (TotalTransferProgress.Instance[transferId].ExecuteAfterDownload)
            {
                // Process.Start on a file path asks the operating system to open the file. This
                // also happens when the download was skipped, in which case the existing local
                // file is opened.
                System.Diagnostics.Process.Start(targetFilePath);
            }
        }
    }
}
