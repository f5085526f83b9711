/*
 * Process-wide singleton that holds the registered watchers and a queue of BatchInvoker batches.
 * Watchers feed batches in through AddProcessQueueItemCommand or AddBatchInvoker, and the loop
 * started by StartWatchers dequeues each batch and starts it without waiting, so several batches
 * run at once. When a batch completes, its queue row is deleted; when it faults, the error is
 * written to the row through the factory's queue store. StartWatchers has to run first, because it
 * stores the application factory that these completion handlers use.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using PDFTOCCore.Commands;
using PDFTOCCore.Configuration;
using PDFTOCCore.Log;
using PDFTOCCore.Services;

namespace PDFTOCCore.Watcher
{
    public sealed class WatcherManager
    {
        private static readonly WatcherManager _instance = new WatcherManager();

        private Thread _preCreateThread;
        private IApplicationFactory _appFactory;
        /// <summary>
        /// Every read and change of this list takes a lock on the list itself, including start,
        /// stop, clear and add.
        /// </summary>
        private readonly List<IWatcher> _watchers = new List<IWatcher>();
        /// <summary>
        /// Holds batches that are waiting to start; a batch leaves the queue as soon as it starts,
        /// so running batches are not counted here.
        /// </summary>
        private readonly ConcurrentQueue<BatchInvoker> _commandQueue = new ConcurrentQueue<BatchInvoker>();

        private WatcherManager()
        {
        }

        public static WatcherManager Instance => _instance;

        /// <summary>
        /// AsReadOnly wraps the live list rather than copying it, so enumerating it does not take
        /// the lock and sees later changes.
        /// </summary>
        public ReadOnlyCollection<IWatcher> Watchers => _watchers.AsReadOnly();

        public void RemoveAll()
        {
            StopWatchers();

            lock (_watchers)
            {
                _watchers.Clear();
            }
        }

        public void StartWatchers(IApplicationFactory appFactory, CancellationToken token)
        {
            // The factory is stored before the loop starts, because the completion handlers inside
            // the loop call its GetQueueStore.
            _appFactory = appFactory;
            // The call is not awaited: the async loop runs on this thread until its first await,
            // which comes once the queue is empty, and only after that are the watchers started;
            // the rest of the loop keeps running after that await.
            StartWorkerProcess(token);

            lock (_watchers)
            {
                for (int i = 0; i < _watchers.Count; i++)
                {
                    _watchers[i].StartWatch();
                }
            }
        }

        public void StopWatchers()
        {
            lock (_watchers)
            {
                for (int i = 0; i < _watchers.Count; i++)
                {
                    _watchers[i].StopWatch();
                }
            }

            // Stops the pre-create thread only when one exists and is still alive, then clears the
            // field so a later stop skips it.
            if (_preCreateThread != null && _preCreateThread.IsAlive)
            {
                _preCreateThread.Abort();
                _preCreateThread = null;
            }
        }

        private async Task StartWorkerProcess(CancellationToken cancellationToken)
        {
            Logging.Current.Info("Start working thread...");

            var invokerTasks = new List<Task>();
            while (!cancellationToken.IsCancellationRequested)
            {
                try
                {
                    // take the next invoker from the queue
                    if (_commandQueue.Count > 0)
                    {
                        BatchInvoker invoker;
                        // When TryDequeue returns false, invoker stays null and the attempt is
                        // logged along with the dequeue result.
                        bool dequed = _commandQueue.TryDequeue(out invoker);
                        try
                        {
                            Logging.Current.Info($"BatchInvoker started, {invoker}, commands left: {GetQueuedCommandsCount()} ({_commandQueue.Count}), successful dequeue: {dequed},");
                            // run process method in new task and add to the active tasks list,
                            // dropping the ones that have finished, so the list stays short while
                            // the queue never empties
                            invokerTasks.RemoveAll(t => t.IsCompleted);
                            invokerTasks.Add(invoker.Execute(cancellationToken).ContinueWith(t =>
                            {
                                // Only a batch that ran to completion has its queue row deleted; a
                                // cancelled batch matches neither branch, so its row keeps status
                                // 1 until another host takes it over after the max age.
                                if (t.Status == TaskStatus.RanToCompletion)
                                {
                                    Logging.Current.Info($"BatchInvoker finished, {invoker}");

                                    if(invoker.QueueItem != null)
                                    {
                                        _appFactory.GetQueueStore().DeleteQueueItem(invoker.QueueItem);
                                        Logging.Current.Info($"BatchInvoker delete from db, {invoker}");
                                    }
                                }
                                if (t.IsFaulted)
                                {
                                    Exception exception = t.Exception;
                                    // unwrap excpetions, wrapped into the AgregateException
                                    while (exception is AggregateException && exception.InnerException != null)
                                    {
                                        exception = exception.InnerException;
                                    }
                                    Logging.Current.Error("Exception in queue watcher thread: " + exception, exception);

                                    // log error to DB table
                                    if(invoker.QueueItem != null)
                                    {
                                        _appFactory.GetQueueStore().LogError(invoker.QueueItem, exception.Message);
                                    }

                                    Logging.Current.Info("Restoring queue watcher thread.");
                                }
                            }));
                        }
                        catch (Exception ex)
                        {
                            Logging.Current.Error("Exception in queue watcher thread: " + ex, ex);
                            // log error to DB table
                            if (invoker.QueueItem != null)
                            {
                                _appFactory.GetQueueStore().LogError(invoker.QueueItem, ex.Message);
                            }

                            Logging.Current.Info("Restoring queue watcher thread.");
                        }
                    }

                    // Waits only when nothing is queued, so while batches keep arriving the loop
                    // keeps starting them without pausing.
                    if (_commandQueue.Count == 0)
                    {
                        // wait for all running tasks; the list is emptied first, so a task is
                        // awaited at most once and a faulted one is not rethrown on later passes
                        var tasks = invokerTasks.ToArray();
                        invokerTasks.Clear();
                        if (tasks.Any(t => !t.IsCompleted))
                        {
                            await Task.WhenAll(tasks);
                        }

                        // wait 150 ms before next run
                        await Task.Delay(150);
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
                catch (Exception ex)
                {
                    Logging.Current.Error("Exception in main processing thread: " + ex, ex);
                    // Pauses one second after an unexpected error so that a persistent failure
                    // does not spin the loop; thread aborts and out-of-memory errors are rethrown
                    // instead and end the loop.
                    Thread.Sleep(1000);
                    Logging.Current.Info("Restoring main processing thread.");
                }
            }
        }

        /// <summary>
        /// Asks each watcher to pre-create its tables of contents while holding the list lock. A
        /// failing watcher is logged and followed by a one-second pause with the lock still held,
        /// then the loop moves on to the next watcher.
        /// </summary>
        private void PreCreateTocs()
        {
            lock (_watchers)
            {
                for (int i = 0; i < _watchers.Count; i++)
                {
                    try
                    {
                        _watchers[i].PreCreateToc();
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
                        Logging.Current.Error("Exception in Pre Create Tocs thread: " + e, e);
                        Thread.Sleep(1000);
                        Logging.Current.Info("Restoring main processing thread.");
                    }
                }
            }
        }

        public DbQueueWatcher AddDbQueueWatcher(IApplicationFactory appFactory, CancellationToken cancellationToken)
        {
            lock (_watchers)
            {
                // The new watcher is only registered here; StartWatchers starts the watchers that
                // are in the list when it runs, so a watcher added later is not started by an
                // earlier call.
                var queueWatcher = new DbQueueWatcher(appFactory.GetConfig(), appFactory.GetQueueStore(), cancellationToken);
                _watchers.Add(queueWatcher);
                return queueWatcher;
            }
        }

        public void AddProcessQueueItemCommand(QueueItem item, TOCExtractorConfiguration config)
        {
            // Wraps one queue item in a batch holding a single folder command, and keeps the item
            // on the batch so its row can be deleted or marked failed when the batch finishes.
            var folderCmd = new ProcessFolderCommand(item.Folder, config, item);
            var batch = new BatchInvoker(item);
            batch.AddCommand(folderCmd);

            this._commandQueue.Enqueue(batch);
        }

        public void AddBatchInvoker(BatchInvoker batchInvoker)
        {
            // A null batch is ignored rather than queued.
            if (batchInvoker != null)
            {
                this._commandQueue.Enqueue(batchInvoker);
            }
        }

        public int GetQueuedCommandsCount()
        {
            // Counts only batches still waiting in the queue, so batches that are already running
            // do not count toward a caller's limit.
            return _commandQueue?.Count ?? 0;
        }

    }
}
