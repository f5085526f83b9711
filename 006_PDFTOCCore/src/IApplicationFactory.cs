/*
 * Supplies the extractor configuration and a queue store, so callers depend on one swappable
 * interface.
 */
using PDFTOCCore.Configuration;
using PDFTOCCore.Watcher;
using System.Data.SqlClient;
using PDFTOCCore.Services;

namespace PDFTOCCore {
    public interface IApplicationFactory {
        TOCExtractorConfiguration GetConfig();
        IQueueStore GetQueueStore();
    }


}
