/*
 * Brings the TOC files in one folder tree up to date with its PDFs, then removes TOC files whose
 * PDF is gone. Execute lists every PDF under the folder through the file manager. It starts an
 * ExtractTOCFromPDFCommand for each PDF whose TOC is missing or older and not write-protected, and
 * waits for all of them. Only after that does it scan for orphan TOCs. Every listing, existence
 * check, timestamp and delete goes through the same file manager.
 */
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using PDFTOCCore.Configuration;
using PDFTOCCore.Log;
using PDFTOCCore.Services;
using PDFTOCCore.Watcher;

namespace PDFTOCCore.Commands
{
    /// <summary>
    /// Command that extracts TOC from PDF inside the folder. Presumably it should manage main folder processing
    /// </summary>
    public class ProcessFolderCommand : TOCBaseCommand
    {
        private readonly TOCExtractorConfiguration _config;
        private readonly string _folderPath;
        private readonly IFileManager _fileManager;
        private readonly BatchInvoker _batchInvoker;

        /// <summary>
        /// Create instance of Command
        /// </summary>
        /// <param name="folderPath">The folder path</param>
        /// <param name="config">The core configuration</param>
        /// <param name="queueItem">The item that will be handled</param>
        public ProcessFolderCommand(string folderPath, TOCExtractorConfiguration config, QueueItem queueItem = null)
        {
            _config = config;
            _folderPath = folderPath;
            _fileManager = FileManagerFactory.GetFileManager(_config.FilesStorageConfiguration);

            if (queueItem != null)
            {
                _batchInvoker = new BatchInvoker(queueItem);
            }

            Logging.Current.Info("Process library command created: " + folderPath);
        }

        /// <summary>
        /// Processes pdf files, extracts TOC. After that tries to detect whether there are any orphan TOC left
        /// </summary>
        public override async Task Execute(CancellationToken cancellationToken)
        {
            Logging.Current.Info("Process library command executing: " + _folderPath);

            // Extractions for all PDFs run concurrently; if any task ends cancelled, awaiting
            // WhenAll throws and the orphan cleanup below is skipped.
            await Task.WhenAll(_fileManager.GetFiles(_folderPath, "*.pdf", SearchOption.AllDirectories)
                .Select(pdf =>
                {
                    if (cancellationToken.IsCancellationRequested)
                    {
                        return Task.FromCanceled(cancellationToken);
                    }

                    // The TOC sits beside its PDF with the configured extension, e.g. docs/a.pdf
                    // with .toc becomes docs/a.toc.
                    string toc = Path.ChangeExtension(pdf, _config.TOCExtension);

                    // Regenerate only when the TOC is absent or was written earlier than the PDF,
                    // and CanOverrideToc finds no protection marker in an existing TOC.
                    if ((!_fileManager.FileExists(toc)
                         || _fileManager.GetLastWriteTime(toc) < _fileManager.GetLastWriteTime(pdf)) &&
                        _config.CanOverrideToc(toc))
                    {
                        return new ExtractTOCFromPDFCommand(pdf, _config).Execute(cancellationToken);
                    }

                    // An already completed task stands for a PDF whose TOC is current.
                    return Task.FromResult(0);
                }));

            // Runs only after every extraction has finished, so deletion sees the final set of TOC
            // files.
            await DeleteOrphansToc(cancellationToken);
        }

        private Task DeleteOrphansToc(CancellationToken cancellationToken)
        {
            // Each TOC found under the tree gets its own Task.Run; a token that is already
            // cancelled keeps these tasks from starting.
            return Task.WhenAll(_fileManager.GetFiles(_folderPath, "*" + _config.TOCExtension,
                SearchOption.AllDirectories)
                .Select(toc => Task.Run(() =>
                {
                    var possiblePdfFileFullName = Path.ChangeExtension(toc, ".pdf");
                    var possibleProtectedPdfFileFullName = Path.ChangeExtension(toc, ".pdf.aes");

                    // A TOC counts as orphaned only if neither a plain PDF nor an encrypted
                    // .pdf.aes file with the same base name exists, e.g. docs/a.toc is kept while
                    // docs/a.pdf.aes exists.
                    bool isOrphanToc = !_fileManager.FileExists(possiblePdfFileFullName) &&
                                       !_fileManager.FileExists(possibleProtectedPdfFileFullName);

                    if (isOrphanToc)
                    {
                        Logging.Current.Info("Deleting of orphan toc: " + toc);
                        _fileManager.DeleteFile(toc);
                    }
                }, cancellationToken)));
        }
    }
}
