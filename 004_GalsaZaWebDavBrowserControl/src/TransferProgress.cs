/*
 * Holds the state of one upload or download: byte counters, source and target items, resume
 * bookmarks, overwrite and lock choices, and hooks for refreshing the UI. The derived properties
 * work out percentages and elapsed and remaining time from those counters. The Status setter runs
 * an elapsed-time clock that freezes on Paused or Error and later resumes from the frozen value.
 */
using GalsaZa.WebDAV.Client;
using System;
using System.Windows.Forms;
using System.IO;

namespace GalsaZa.WebDav.BrowserControl
{
    class TransferProgress : ICloneable
    {                              
        public TransferType Type;
        public long CurrentFileSize;
        /// <summary>
        /// The progress and time formulas add this to ProcessedBytes, so ProcessedBytes is treated
        /// as the bytes of files already completed, excluding the current one.
        /// </summary>
        public long CurrentFileReady;
        TransferStatus status;
        /// <summary>
        /// DateTime.MinValue here means the clock has not started yet.
        /// </summary>
        DateTime startTime;
        /// <summary>
        /// The elapsed time frozen at the last Paused or Error. It is also the offset the clock
        /// resumes from.
        /// </summary>
        TimeSpan currentTime = TimeSpan.Zero;

        public long TotalSize;
        public long ProcessedBytes;

        public string UploadSource;
        public IFolder UploadTarget;
        public IFile UploadTargetFile;
        public IHierarchyItem DownloadSource;
        public string DownloadTarget;
        public string DownloadTargetFile;
                               
        public Control ControlToRefresh;
        public EmptyDelegate RefreshPane;

        public int Priority;
        public Stream WebStream;

        public volatile IItemContent UnfinishedServerFile;
        public string UnfinishedDiskFile;

        public IItemContent CurrentServerFile;
        public string CurrentDiskFile;

        public IItemContent StoppedOnServerFile;
        public string StoppedOnDiskFile;
        public bool IsServerResumable;

        public bool Move;

        public bool OverwriteAllYes;
        public bool OverwriteAllNo;
        public LockCollection Locks;

        public string Author;

        public bool ExecuteAfterDownload;

        public bool IisServer; //server is IIS server
        public string AutoCheckouted; //automatically check outed
        public string AutoLocked; //to remove automatically locked file
           
        /// <summary>
        /// Every counter starts at zero and the clock is left unstarted, so TimeElapsed starts it
        /// on its first read while processing.
        /// </summary>
        internal TransferProgress(TransferType type, TransferStatus status)
        {
            this.Type = type;
            CurrentFileSize = 0;
            CurrentFileReady = 0;
            TotalSize = 0;
            ProcessedBytes = 0;

            this.status = status;
            this.startTime = DateTime.MinValue;
        }

        public string SourcePath
        {
            get
            {
                // For a download, the source is the server item's decoded href. Any other type
                // returns the local UploadSource path.
                if (Type == TransferType.Download)
                    return DeltaVBrowser.DecodeUrl(DownloadSource?.Href.OriginalString);
                else
                    return UploadSource;
            }
        }

        public string TargetPath
        {
            get
            {
                if (Type == TransferType.Upload)
                {
                    // A folder target is preferred. Otherwise UploadTargetFile must be set, or the
                    // dereference fails.
                    if (UploadTarget != null)
                        return DeltaVBrowser.DecodeUrl(UploadTarget.Href.OriginalString);
                    else
                        return DeltaVBrowser.DecodeUrl(UploadTargetFile.Href.OriginalString);
                }
                else
                    return DownloadTarget;
            }
        }
                                            
        public string CurrentFileName
        {
            get
            {
                if (Type == TransferType.Upload)
                {
                    if (CurrentDiskFile != null)
                        return Path.GetFileName(CurrentDiskFile);
                    return Path.GetFileName(UploadSource);
                }
                else
                {
                    // A download with no current server file yet reports an empty name.
                    if (CurrentServerFile != null)
                        return (CurrentServerFile as IHierarchyItem).DisplayName;
                    return string.Empty;
                }
            }
        }

        public TransferStatus Status
        {
            get
            {
                return status;
            }
            set
            {                       
                // This is captured before the assignment so the old and new states can be compared
                // below.
                bool wasProcessing = IsProcessing;
                status = value;

                // Paused and Error freeze the elapsed time into currentTime; TimeElapsed returns
                // that frozen value while not processing. A clock that never started (startTime
                // still DateTime.MinValue) has no elapsed time.
                if (status == TransferStatus.Paused || status == TransferStatus.Error)
                {
                    currentTime = startTime == DateTime.MinValue ? TimeSpan.Zero : DateTime.Now - startTime;
                    return;
                }

                //when new transfer uprocessed starts, DateTime counter should be reset
                if (!(IsProcessing && wasProcessing))
                    startTime = DateTime.Now - currentTime;
            }
        }
                                     
        public TimeSpan TimeElapsed
        {
            get
            {
                // While not processing, this returns the frozen value rather than the live clock.
                if (!IsProcessing)
                    return currentTime;

                if (startTime == DateTime.MinValue)
                    startTime = DateTime.Now;

                return DateTime.Now - startTime;
            }
        }
   
        public TimeSpan TimeLeft
        {
            get
            {
                double elapsed = TimeElapsed.TotalSeconds;
                // Under half a second, the speed estimate is too unstable, so zero is reported.
                if (elapsed < 0.5)
                    return TimeSpan.Zero;

                double speed = (ProcessedBytes + CurrentFileReady)/ elapsed;     
                // With nothing transferred the speed is zero, so a fixed 99 hours stands in for an
                // unknown time. Example: 5 MB done in 10 s gives 0.5 MB/s, and with 20 MB total
                // the remaining 15 MB takes 30 s.
                if (ProcessedBytes + CurrentFileReady == 0)
                    return TimeSpan.FromHours(99); // if zero file archived

                elapsed = (TotalSize - ProcessedBytes - CurrentFileReady)/ speed;
                return TimeSpan.FromSeconds(elapsed);
            }
        }

        public int TotalProgress 
        {
            get
            {
                if (TotalSize == 0)
                    return 0;

                // This uses long integer arithmetic that truncates, so 3 of 8 bytes gives 300 / 8
                // = 37. The result is capped at 100.
                int progress = (int)(100 * (ProcessedBytes + CurrentFileReady) / TotalSize);
                if (progress > 100)  progress = 100;
                return progress;
            }
        }

        public int CurrentFileProgress
        {
            get
            {
                // This reports 100 once every byte is processed, during Finishing, or when the
                // file size is zero, which also avoids dividing by zero.
                if (ProcessedBytes == TotalSize || status == TransferStatus.Finishing || CurrentFileSize == 0)
                    return 100;

                int progress = (int)(100 * CurrentFileReady / CurrentFileSize);
                if (progress > 100) progress = 100;
                return progress;
            }
        }

        public bool IsProcessing
        {
            get
            {
                // Paused, Error and any status not listed count as not processing.
                return status == TransferStatus.Waiting || status == TransferStatus.Downloading || status == TransferStatus.Uploading || status == TransferStatus.Connecting || status == TransferStatus.Finishing;
            }
        }

        #region ICloneable Members

        public object Clone()
        {
            // This is a shallow copy: WebStream, Locks and the item references are shared with the
            // original.
            return this.MemberwiseClone();
        }

        #endregion
    }
}
