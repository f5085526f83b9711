using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using PDFTOCCore.Watcher;

namespace PDFTOCCore.Commands
{
    /// <summary>
    /// Executes the group of commands within 1 db session
    /// </summary>
    public class BatchInvoker
    {
        private readonly IList<TOCBaseCommand> _commands = new List<TOCBaseCommand>();

        /// <summary>
        /// Crate for 1 command
        /// </summary>
        public BatchInvoker(TOCBaseCommand cmd)
        {
            _commands.Add(cmd);
        }

        /// <summary>
        /// Create for the item to be handled
        /// </summary>
        public BatchInvoker(QueueItem queueItem)
        {
            QueueItem = queueItem;
        }

        /// <summary>
        /// Create for container of commands, which can be more than 1
        /// </summary>
        public BatchInvoker()
        {

        }

        /// <summary>
        /// QueueItem to be handled
        /// </summary>
        public QueueItem QueueItem { get; }

        /// <summary>
        /// Adds command to the collection of commands to be executed
        /// </summary>
        public BatchInvoker AddCommand(TOCBaseCommand command)
        {
            _commands.Add(command);
            return this;
        }

        /// <summary>
        /// Runs all the commands under the current db session
        /// </summary>
        public Task Execute(CancellationToken cancellationToken)
        {
            // Commands run concurrently, not in order; the task faults if any of them fails.
            return Task.WhenAll(_commands.Select(c => c.Execute(cancellationToken)));
        }

        public override string ToString()
        {
            return $"BatchInvoker: QueueItem: {QueueItem?.RecordId}, Commands: {_commands.Count}";
        }
    }
}
