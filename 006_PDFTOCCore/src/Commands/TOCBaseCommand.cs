using System.Threading;
using System.Threading.Tasks;

namespace PDFTOCCore.Commands
{
    /// <summary>
    /// Abstract class, base for all commands
    /// </summary>
    public abstract class TOCBaseCommand
    {
        /// <summary>
        /// For commands that do not work on a single file; FileName stays null.
        /// </summary>
        protected TOCBaseCommand()
        {
        }

        protected TOCBaseCommand(string fileName)
        {
            FileName = fileName;
        }

        /// <summary>
        /// Name of file to process
        /// </summary>
        protected string FileName { get; }

        /// <summary>
        /// Main method that executes command
        /// </summary>
        public abstract Task Execute(CancellationToken cancellationToken);
    }
}
