/*
 * Console host of the TOC extractor: Main checks the arguments, then extracts one PDF, processes a
 * folder, or runs the watchers until Ctrl+C. HostFactory gives the watchers the configuration and
 * a queue store chosen by the provider of the MasterConnection string.
 */
using System;
using System.Configuration;
using System.Threading;
using PDFTOCCore.Commands;
using PDFTOCCore.Configuration;
using PDFTOCCore.Services;
using PDFTOCCore.Watcher;

namespace PDFTOCCore.Host
{
    /// <summary>
    /// Gives the watchers the App.config settings and the queue store named by MasterConnection's
    /// providerName: PostgreSQL for "Npgsql", SQL Server otherwise.
    /// </summary>
    public class HostFactory : IApplicationFactory
    {
        public TOCExtractorConfiguration GetConfig()
        {
            return TOCExtractorConfiguration.GetConfig();
        }

        public IQueueStore GetQueueStore()
        {
            // App.config must define MasterConnection; the indexer returns null otherwise, and
            // reading ProviderName then throws.
            var connection = ConfigurationManager.ConnectionStrings["MasterConnection"];
            if (connection.ProviderName == "Npgsql")
            {
                return new PgQueueStore(connection.ConnectionString);
            }
            return new SqlQueueStore();
        }
    }

    /// <summary>
    /// Console start: extract &lt;pdf&gt; [--xml] | folder &lt;dir&gt; | watch (Ctrl+C stops).
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            var command = args.Length > 0 ? args[0] : "";
            // && binds tighter than ||, so "watch" needs no second argument while "extract" and
            // "folder" need a path; for example, args ["folder"] prints the usage line and returns
            // 2.
            if (!(command == "watch" || (command == "extract" || command == "folder") && args.Length > 1))
            {
                Console.Error.WriteLine("usage: PDFTOCHost extract <pdf> [--xml] | folder <dir> | watch");
                return 2;
            }

            var config = TOCExtractorConfiguration.GetConfig();
            switch (command)
            {
                case "extract":
                    // Only a third argument equal to "--xml" turns on XML output; any other extra
                    // argument is ignored.
                    new TOCExtractorService(config).ExtractTOC(args[1], args.Length > 2 && args[2] == "--xml");
                    return 0;
                case "folder":
                    new ProcessFolderCommand(args[1], config).Execute(CancellationToken.None).GetAwaiter().GetResult();
                    return 0;
            }

            var cancellation = new CancellationTokenSource();
            // Setting e.Cancel keeps the process alive, so Main gets past WaitOne and RemoveAll
            // stops the watchers.
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; cancellation.Cancel(); };
            var factory = new HostFactory();
            // The queue watcher is added before StartWatchers, and only when the configuration
            // asks for it.
            if (config.CreateQueueWatcher)
            {
                WatcherManager.Instance.AddDbQueueWatcher(factory, cancellation.Token);
            }
            WatcherManager.Instance.StartWatchers(factory, cancellation.Token);
            // Blocks the main thread until Ctrl+C cancels the token.
            cancellation.Token.WaitHandle.WaitOne();
            WatcherManager.Instance.RemoveAll();
            return 0;
        }
    }
}
