using System;
using System.Collections.Generic;
using System.Linq;
using GalsaZa.WebDAV.Client;

namespace GalsaZa.WebDav.BrowserControl
{
    /// <summary>
    /// The transfer queue: every upload and download by its id. Used from the UI thread and from
    /// the transfer threads, so each member locks the store.
    /// </summary>
    internal class TotalTransferProgress
    {
        public static readonly TotalTransferProgress Instance = new TotalTransferProgress();

        private readonly Dictionary<Guid, TransferProgress> transfers = new Dictionary<Guid, TransferProgress>();
        private int nextPriority;

        /// <summary>
        /// Queues a transfer; transfers start in the order they were added.
        /// </summary>
        public Guid Add(TransferProgress progress)
        {
            lock (transfers)
            {
                Guid id = Guid.NewGuid();
                progress.Priority = nextPriority++;
                transfers.Add(id, progress);
                return id;
            }
        }

        /// <summary>
        /// The transfer; throws <see cref="KeyNotFoundException"/> when it was removed (cancelled).
        /// </summary>
        public TransferProgress this[Guid id]
        {
            get
            {
                lock (transfers)
                {
                    return transfers[id];
                }
            }
        }

        public bool Exists(Guid id)
        {
            lock (transfers)
            {
                return transfers.ContainsKey(id);
            }
        }

        public void Remove(Guid id)
        {
            lock (transfers)
            {
                transfers.Remove(id);
            }
        }

        public bool IsEmpty()
        {
            lock (transfers)
            {
                return transfers.Count == 0;
            }
        }

        /// <summary>
        /// True while the transfer exists and is neither paused nor failed.
        /// </summary>
        public bool IsInProgress(Guid id)
        {
            lock (transfers)
            {
                return transfers.TryGetValue(id, out TransferProgress progress) && progress.IsProcessing;
            }
        }

        /// <summary>
        /// The waiting transfer with the lowest priority, marked as started (Connecting), while
        /// fewer than maxRunning transfers run; otherwise <see cref="Guid.Empty"/>.
        /// </summary>
        public Guid GetMinPriorityTaskToRun(int maxRunning)
        {
            lock (transfers)
            {
                if (transfers.Values.Count(p => p.IsProcessing && p.Status != TransferStatus.Waiting) >= maxRunning)
                    return Guid.Empty;
                KeyValuePair<Guid, TransferProgress> next = transfers.Where(t => t.Value.Status == TransferStatus.Waiting).OrderBy(t => t.Value.Priority).FirstOrDefault();
                if (next.Value == null)
                    return Guid.Empty;
                next.Value.Status = TransferStatus.Connecting;
                return next.Key;
            }
        }

        /// <summary>
        /// Starts the next file of a transfer.
        /// </summary>
        public void SetNewCurrentFile(Guid id, IItemContent serverFile, string diskFile, long size, TransferStatus status)
        {
            lock (transfers)
            {
                TransferProgress progress = transfers[id];
                progress.CurrentServerFile = serverFile;
                progress.CurrentDiskFile = diskFile;
                progress.CurrentFileSize = size;
                progress.CurrentFileReady = 0;
                progress.Status = status;
            }
        }

        /// <summary>
        /// Counts the current file as done; it is no longer unfinished, so a cancel keeps it.
        /// </summary>
        public void FinishCurrentFile(Guid id)
        {
            lock (transfers)
            {
                TransferProgress progress = transfers[id];
                progress.ProcessedBytes += progress.CurrentFileSize;
                progress.CurrentFileReady = 0;
                progress.CurrentFileSize = 0;
                progress.CurrentServerFile = null;
                progress.CurrentDiskFile = null;
                progress.UnfinishedServerFile = null;
                progress.UnfinishedDiskFile = null;
            }
        }
    }
}
