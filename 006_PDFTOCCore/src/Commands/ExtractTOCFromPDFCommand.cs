using System.Threading;
using System.Threading.Tasks;
using PDFTOCCore.Configuration;
using PDFTOCCore.Log;
using PDFTOCCore.Services;

namespace PDFTOCCore.Commands
{
    /// <summary>
    /// Command that extracts TOC from PDF specified by FileName member
    /// </summary>
    public class ExtractTOCFromPDFCommand : TOCBaseCommand
    {
        private readonly TOCExtractorConfiguration _config;
        private readonly TOCExtractorService _service;

        /// <summary>
        /// Create instance of Command
        /// </summary>
        /// <param name="fileName">PDF file to be handled</param>
        /// <param name="config">Core configuration</param>
        public ExtractTOCFromPDFCommand(string fileName, TOCExtractorConfiguration config) : base(fileName)
        {
            Logging.Current.Info("Extract command created: " + FileName);
            _config = config;
            // A new service per PDF; the nesting limit is taken from the same config each time.
            _service = new TOCExtractorService(config);
        }

        /// <summary>
        /// Extracts TOC from PDF by FileName passed in constructor
        /// </summary>
        public override Task Execute(CancellationToken cancellationToken)
        {
            if (cancellationToken.IsCancellationRequested)
            {
                return Task.FromCanceled(cancellationToken);
            }

            // Extraction is synchronous and can sleep while waiting for a lock, so it runs on the
            // thread pool; the token only prevents it from starting.
            return Task.Run(() =>
            {
                Logging.Current.Info("Extract command executing: " + FileName);
                _service.ExtractTOC(FileName);
            }, cancellationToken);
        }
    }
}
