using System;
using System.Threading;

using PDFTOCCore.Configuration;
using PDFTOCCore.Log;

namespace PDFTOCCore.Watcher
{
    using System.Threading.Tasks;

    /// <summary>
    /// Polls the queue store on its own task and hands claimed folders to WatcherManager while
    /// fewer than MaxDirsAtOnce batches are waiting.
    /// </summary>
    public class DbQueueWatcher : IWatcher
    {
        private readonly TOCExtractorConfiguration _config;
        private readonly IQueueStore _queueStore;
        private Task _workingThread;
        private readonly CancellationToken _cancellationToken;

        public DbQueueWatcher(TOCExtractorConfiguration config, IQueueStore queueStore, CancellationToken cancellationToken)
        {
            _config = config;
            // A null store falls back to the SQL Server store.
            _queueStore = queueStore ?? new SqlQueueStore();
            _cancellationToken = cancellationToken;
        }

        public void StartWatch()
        {
            _workingThread = new Task(StartWorkerProcess);
            _workingThread.Start();
            Logging.Current.Info("Queue watcher started.");
        }

        /// <summary>
        /// Only logs; the polling loop ends only when the cancellation token passed to the
        /// constructor is cancelled.
        /// </summary>
        public void StopWatch()
        {
            Logging.Current.Info("Queue watcher stopped.");
        }

        public void PreCreateToc()
        {
            // Not Implemented
        }

        private void StartWorkerProcess()
        {
            while (!_cancellationToken.IsCancellationRequested)
            {
                try
                {
                    var cmdCount = WatcherManager.Instance.GetQueuedCommandsCount();
                    // GetQueuedCommandsCount counts only batches still queued and not yet
                    // dequeued, so batches already executing do not count toward this limit.
                    if (_config.MaxDirsAtOnce > cmdCount)
                    {
                        QueueItem queueItem;
                        if (TryDequeueNextPath(out queueItem))
                        {
                            // A row with a null LibraryPath is treated like an empty queue and the
                            // wait below is applied.
                            if (queueItem?.Folder != null)
                            {
                                // Enqueuing happens on another task, which the next poll waits
                                // for, so the count above includes this item.
                                Task.Factory.StartNew(() =>
                                {
                                    Logging.Current.Info($"Dequeued path: {queueItem.Folder}");
                                    WatcherManager.Instance.AddProcessQueueItemCommand(queueItem, _config);
                                    _cancellationToken.WaitHandle.WaitOne(250);
                                }, _cancellationToken).Wait();
                                // Polls again after a hit with only the 250 ms pause, not the poll
                                // interval, to drain a backlog quickly.
                                continue;
                            }
                        }
                        Logging.Current.Info("Checked DB queue, found 0 items");
                        // The interval is in seconds, so a setting of 5 waits 5000 ms.
                        Thread.Sleep(_config.DbQueuePoolIntervalSeconds*1000);
                    }
                    else
                    {
                        Logging.Current.Info("Commands in progress: " + cmdCount);
                        Thread.Sleep(500);
                    }
                }
                catch (ThreadAbortException)
                {
                    throw;
                }
                catch (OutOfMemoryException)
                {
                    throw;
                }
                catch (Exception e)
                {
                    Logging.Current.Error("Exception in queue watcher thread: " + e, e);
                    Logging.Current.Info("Waiting 30 seconds before try to restore queue watcher thread.");
                    // Waits 30 seconds after a failure, which also keeps a database outage from
                    // filling the log.
                    Thread.Sleep(30000); // If exception is related to connection problems => retry only after some delay
                    Logging.Current.Info("Restoring queue watcher thread.");
                }
            }
        }

        private bool TryDequeueNextPath(out QueueItem queueItem)
        {
            queueItem = _queueStore.GetQueueItem(_config.MostRecentDirFirst, _config.MinAgeSeconds, _config.MaxAgeSeconds, Environment.MachineName);
            // When remote storage is on, the folder is rewritten to a share path before use.
            if (queueItem != null && _config.FilesStorageConfiguration.IsRemoteEnabled)
            {
                queueItem = new QueueItem(ToUncPath(queueItem.Folder), queueItem.RecordId, queueItem.ProcessId);
            }

            return queueItem != null;
        }

        private string ToUncPath(string folder)
        {
            if (!string.IsNullOrEmpty(folder))
            {
                // The path and LocalRootFolder are both lowercased before the case-sensitive
                // Replace, so LocalRootFolder matches however it is written.
                folder = folder.ToLower().Replace(_config.FilesStorageConfiguration.LocalRootFolder.ToLower(), _config.FilesStorageConfiguration.RemoteRootFolder);
            }

            return folder;
        }
    }
}
