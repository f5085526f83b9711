/*
 * Immutable record of one claimed queue row: its folder path, database row ID, and the process ID
 * stamped when it was claimed.
 */
namespace PDFTOCCore.Watcher
{
    public class QueueItem
    {
        public QueueItem(string folder, int recordId, string processId)
        {
            this.Folder = folder;
            RecordId = recordId;
            ProcessId = processId;
        }
        public string Folder { get; }
        public int RecordId { get; }
        public string ProcessId { get; }
    }
}
