/*
 * Declares three operations on queue items: fetch one using ordering, age bounds and host
 * arguments; delete an item; and log an error message against an item.
 */
using System.Data.SqlClient;

namespace PDFTOCCore.Watcher {
    public interface IQueueStore {
        QueueItem GetQueueItem(bool mostRecentDirFirst, int minDirAgeSeconds, int maxDirAgeSeconds, string processHost);
        void DeleteQueueItem(QueueItem item);
        void LogError(QueueItem item, string errorMessage);
    }
}
