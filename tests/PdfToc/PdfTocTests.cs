/*
 * Tests PDF table-of-contents extraction in three ways: one PDF through TOCExtractorService, a
 * folder through ProcessFolderCommand, and folders queued in PostgreSQL through DbQueueWatcher and
 * WatcherManager. Config builds the settings from inline XML through the same section handler a
 * config file would use. MakePdf writes small PDFs with iTextSharp outlines to extract from. The
 * queue tests connect to the database named in Db and empty tblPDFTocQueue before they insert
 * rows, and the second test empties it again at the end.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml;
using System.Xml.Linq;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Npgsql;
using PDFTOCCore;
using PDFTOCCore.Commands;
using PDFTOCCore.Configuration;
using PDFTOCCore.Services;
using PDFTOCCore.Watcher;
using Xunit;

namespace FrontEnd.Tests.PdfToc
{
    // One class: Bookmark.MaxNestedBookmarksAllowed and WatcherManager are process-wide.
    public class PdfTocTests : IDisposable
    {
        // The database setup.sh creates (the same as the host's App.config).
        const string Db = "Host=localhost;Database=pdftoc;Username=pdftoc;Password=pdftoc";
        /// <summary>
        /// A fresh, unique folder per test instance.
        /// </summary>
        readonly string _dir = Path.Combine(Path.GetTempPath(), "pdftoc-" + Guid.NewGuid().ToString("N"));

        public PdfTocTests() => Directory.CreateDirectory(_dir);

        public void Dispose() => Directory.Delete(_dir, true);

        /// <summary>
        /// The settings are: the "aestoc" suffix, the XPath that marks a TOC as protected, a
        /// per-node item limit (default 1000) and a queue poll every second, which keeps the queue
        /// tests short.
        /// </summary>
        static TOCExtractorConfiguration Config(int maxItems = 1000)
        {
            var xml = new XmlDocument();
            xml.LoadXml($"<Settings><Suffix>aestoc</Suffix><ProtectedTocMarkerPath>/BOOKMARKS[@version='BACOMMERCIAL']</ProtectedTocMarkerPath>"
                + $"<MaxItemsInTocNode>{maxItems}</MaxItemsInTocNode><DbQueuePoolIntervalSeconds>1</DbQueuePoolIntervalSeconds></Settings>");
            // The handler is called like a config-section handler, with no parent or context, only
            // the Settings element.
            return (TOCExtractorConfiguration) new TOCExtractorSettingsSectionHandler().Create(null, null, xml.DocumentElement);
        }

        // Writes a PDF whose outline is given as "title" or "parent/child/..." paths, parents first.
        static void MakePdf(string path, params string[] outline)
        {
            using (var file = new FileStream(path, FileMode.Create))
            {
                var doc = new Document();
                var writer = PdfWriter.GetInstance(doc, file);
                doc.Open();
                // One page gives the outline destinations something to point at.
                doc.Add(new Paragraph("page 1"));
                var nodes = new System.Collections.Generic.Dictionary<string, PdfOutline>();
                foreach (var item in outline)
                {
                    // For "Ch1/S2/T1" the cut is at 6, so the parent key is "Ch1/S2" and the title
                    // "T1". With no slash the entry goes under the root outline. A parent listed
                    // after its child is not yet in the dictionary, and the lookup throws.
                    var cut = item.LastIndexOf('/');
                    var parent = cut < 0 ? writer.DirectContent.RootOutline : nodes[item.Substring(0, cut)];
                    nodes[item] = new PdfOutline(parent, new PdfDestination(PdfDestination.FIT), item.Substring(cut + 1));
                }
                doc.Close();
            }
        }

        /// <summary>
        /// Lists the direct BOOKMARK children as "id:title" pairs, so order and numbering are
        /// checked together.
        /// </summary>
        static string[] Titles(XElement bookmarks) =>
            bookmarks.Elements("BOOKMARK").Select(b => b.Attribute("id").Value + ":" + b.Element("TITLE").Value).ToArray();

        [Fact]
        public void ExtractWritesNestedTocBesidePdfAndTruncatesPastMax()
        {
            var pdf = Path.Combine(_dir, "book.pdf");
            // Ch1 has five children (S1 to S5), S2 has T1, and T1 has U1.
            MakePdf(pdf, "Ch1", "Ch1/S1", "Ch1/S2", "Ch1/S2/T1", "Ch1/S2/T1/U1", "Ch1/S3", "Ch1/S4", "Ch1/S5", "Ch2");

            // A limit of 3 items per node cuts Ch1's five children.
            new TOCExtractorService(Config(3)).ExtractTOC(pdf);

            var toc = XDocument.Load(Path.Combine(_dir, "book.aestoc")).Root;
            Assert.Equal("BOOKMARKS", toc.Name.LocalName);
            Assert.Equal(new[] { "1:Ch1", "2:Ch2" }, Titles(toc));
            var chapter = toc.Element("BOOKMARK").Element("BOOKMARKS");
            // The first three children are kept, then a marker entry is added as item 4; ids
            // restart at 1 in each nested list.
            Assert.Equal(new[] { "1:S1", "2:S2", "3:S3", "4:TOC Truncated (too long)" }, Titles(chapter));
            var s2 = chapter.Elements("BOOKMARK").ElementAt(1).Element("BOOKMARKS");
            // Items below a kept child are kept whole, so the limit applies to each node's list,
            // not to the whole tree.
            Assert.Equal(new[] { "1:T1" }, Titles(s2));
            Assert.Equal(new[] { "1:U1" }, Titles(s2.Element("BOOKMARK").Element("BOOKMARKS")));
        }

        [Fact]
        public void FolderJobRebuildsStaleKeepsProtectedAndRemovesOrphans()
        {
            Directory.CreateDirectory(Path.Combine(_dir, "sub"));
            string P(string name) => Path.Combine(_dir, name);
            MakePdf(P("stale.pdf"), "Fresh");
            MakePdf(P("protected.pdf"), "Fresh");
            MakePdf(P("sub/new.pdf"), "New");
            // stale.aestoc is an empty TOC; protected.aestoc carries the version attribute that
            // the marker XPath matches.
            File.WriteAllText(P("stale.aestoc"), "<BOOKMARKS />");
            File.WriteAllText(P("protected.aestoc"), "<BOOKMARKS version='BACOMMERCIAL' />");
            // Both TOCs are dated a day back, so they are older than their freshly written PDFs.
            File.SetLastWriteTime(P("stale.aestoc"), DateTime.Now.AddDays(-1));
            File.SetLastWriteTime(P("protected.aestoc"), DateTime.Now.AddDays(-1));
            // orphan.aestoc has no PDF beside it; encrypted.aestoc has only an encrypted
            // "encrypted.pdf.aes" beside it.
            File.WriteAllText(P("sub/orphan.aestoc"), "<BOOKMARKS />");
            File.WriteAllText(P("encrypted.pdf.aes"), "");
            File.WriteAllText(P("encrypted.aestoc"), "<BOOKMARKS />");

            // Execute is asynchronous; the test blocks on it so the files can be checked
            // afterwards.
            new ProcessFolderCommand(_dir, Config()).Execute(CancellationToken.None).GetAwaiter().GetResult();

            // The old TOC is replaced with the PDF's outline, while the protected one keeps its
            // exact text despite its age.
            Assert.Contains("Fresh", File.ReadAllText(P("stale.aestoc")));
            Assert.Equal("<BOOKMARKS version='BACOMMERCIAL' />", File.ReadAllText(P("protected.aestoc")));
            Assert.Contains("New", File.ReadAllText(P("sub/new.aestoc")));
            // Orphan TOCs are removed, also in subfolders, but a TOC whose PDF exists only as
            // .pdf.aes is kept.
            Assert.False(File.Exists(P("sub/orphan.aestoc")));
            Assert.True(File.Exists(P("encrypted.aestoc")));
        }

        /// <summary>
        /// Gives the watchers the test settings and a queue store on the test database.
        /// </summary>
        class Factory : IApplicationFactory
        {
            public TOCExtractorConfiguration GetConfig() => Config();
            public IQueueStore GetQueueStore() => new PgQueueStore(Db);
        }

        static object Scalar(NpgsqlConnection conn, string sql, string folder = null)
        {
            using (var cmd = new NpgsqlCommand(sql, conn))
            {
                cmd.Parameters.AddWithValue("folder", (object) folder ?? DBNull.Value);
                return cmd.ExecuteScalar();
            }
        }

        [Fact]
        public void QueueJobProcessesClaimedRowsDeletesDoneAndMarksFailed()
        {
            var good = Path.Combine(_dir, "lib");
            var missing = Path.Combine(_dir, "missing");
            Directory.CreateDirectory(good);
            MakePdf(Path.Combine(good, "a.pdf"), "A");
            using (var conn = new NpgsqlConnection(Db))
            using (var cancel = new CancellationTokenSource())
            {
                conn.Open();
                Scalar(conn, "delete from tblPDFTocQueue");
                Scalar(conn, "insert into tblPDFTocQueue (LibraryPath) values (@folder)", good);
                // One row names a real folder with a PDF, and the other a folder that does not
                // exist.
                Scalar(conn, "insert into tblPDFTocQueue (LibraryPath) values (@folder)", missing);

                var factory = new Factory();
                // The queue watcher is registered first, then the watchers are started with the
                // same token.
                WatcherManager.Instance.AddDbQueueWatcher(factory, cancel.Token);
                WatcherManager.Instance.StartWatchers(factory, cancel.Token);
                // Polls every 100 ms for up to 300 rounds (30 seconds) until no row is left with a
                // status other than 3; a null status counts as 0.
                for (int i = 0; i < 300 && (long) Scalar(conn, "select count(*) from tblPDFTocQueue where coalesce(Status, 0) <> 3") > 0; i++)
                {
                    Thread.Sleep(100);
                }
                // WatcherManager.Instance is shared by the process, so its watchers are cancelled
                // and removed before the next test.
                cancel.Cancel();
                WatcherManager.Instance.RemoveAll();

                Assert.True(File.Exists(Path.Combine(good, "a.aestoc")));
                // A processed folder's row is deleted; a failed one stays with status 3 and an
                // error message naming the folder.
                Assert.Equal(0L, Scalar(conn, "select count(*) from tblPDFTocQueue where LibraryPath = @folder", good));
                Assert.Equal(3, Scalar(conn, "select Status from tblPDFTocQueue where LibraryPath = @folder", missing));
                Assert.Contains(missing, (string) Scalar(conn, "select ErrorMessage from tblPDFTocQueue where LibraryPath = @folder", missing));
            }
        }

        [Fact]
        public void QueueWatcherClaimsNoMoreRowsThanMaxDirsAtOnceFromABacklog()
        {
            using (var conn = new NpgsqlConnection(Db))
            using (var cancel = new CancellationTokenSource())
            using (var drain = new CancellationTokenSource())
            {
                conn.Open();
                Scalar(conn, "delete from tblPDFTocQueue");
                for (int i = 0; i < 6; i++)
                {
                    // Six rows for the same folder make a backlog larger than the three rows one
                    // claim may take.
                    Scalar(conn, "insert into tblPDFTocQueue (LibraryPath) values (@folder)", _dir);
                }
                const string claimed = "select count(*) from tblPDFTocQueue where Status = 1";

                // No worker runs yet, so claimed batches stay in the command queue (MaxDirsAtOnce: 3).
                new DbQueueWatcher(Config(), new PgQueueStore(Db), cancel.Token).StartWatch();
                // Waits up to 5 seconds for three claimed rows, then a further second so any extra
                // claim would show in the count.
                for (int i = 0; i < 50 && (long) Scalar(conn, claimed) < 3; i++)
                {
                    Thread.Sleep(100);
                }
                Thread.Sleep(1000);
                cancel.Cancel();
                // The count is read only after the watcher is cancelled.
                var claimedRows = (long) Scalar(conn, claimed);

                // The worker then runs them (an empty folder each), which deletes their rows.
                WatcherManager.Instance.StartWatchers(new Factory(), drain.Token);
                // Waits up to 10 seconds for the claimed rows to clear.
                for (int i = 0; i < 100 && (long) Scalar(conn, claimed) > 0; i++)
                {
                    Thread.Sleep(100);
                }
                drain.Cancel();
                // The table is emptied before the assertion, so a failed check does not leave rows
                // for the next test.
                Scalar(conn, "delete from tblPDFTocQueue");

                Assert.Equal(3L, claimedRows);
            }
        }
    }
}
