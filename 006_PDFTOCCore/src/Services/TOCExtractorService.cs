/*
 * Reads a PDF's outline with iTextSharp and writes it as a bookmark tree to an XML TOC file beside
 * the PDF. ExtractTOC first waits briefly for an exclusive read on the file. It then exports the
 * outline to an in-memory XML stream and walks its Title elements, using element depth to rebuild
 * parent and child links through Bookmark.AddBookmark, which enforces the per-node cap. Pages come
 * from the Page attribute or from the named-destination table, and color and style attributes
 * become bookmark fields. The top-level list is serialized through BookmarkContainer, and nodes
 * whose children overflowed are reported as warnings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.IO;
using System.Diagnostics;
using System.Threading;
using System.Xml.XPath;
using PDFTOCCore.Bookmarks;
using PDFTOCCore.Log;

namespace PDFTOCCore.Services
{
    /// <summary>
    /// Service implementation of TOC extraction
    /// </summary>
    public class TOCExtractorService
    {
        /// <summary>
        /// Appended to the PDF's base name to form the output path, e.g. ".toc".
        /// </summary>
        readonly string _tocExtension;
        /// <summary>
        /// Copied into the static Bookmark.MaxNestedBookmarksAllowed at the start of every
        /// ExtractTOC call.
        /// </summary>
        readonly int _maxItemsInTocNode;

        /// <summary>
        /// Creates the instance of the Service
        /// </summary>
        /// <param name="config">Pass TOCExtractorConfiguration parameter</param>
        public TOCExtractorService(Configuration.TOCExtractorConfiguration config) : this(config.TOCExtension, config.MaxItemsInTocNode)
        {

        }

        /// <summary>
        /// Creates the instance of the Service
        /// </summary>
        /// <param name="tocExtension">TOC file extension</param>
        /// <param name="maxItemsInTocNode">Max nested bookmarks can be included into one TOC node</param>
        public TOCExtractorService(string tocExtension, int maxItemsInTocNode)
        {
            _tocExtension = tocExtension;
            _maxItemsInTocNode = maxItemsInTocNode;
        }
     
        /// <summary>
        /// Probes for an exclusive read open and releases it at once, so a file still held by
        /// a copy or move reports false.
        /// </summary>
        bool CanReadFile(string filePath)
        {
            try
            {
                // FileShare.None fails while any other handle is open on the file, which is what
                // turns this open into a lock probe.
                using (FileStream fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.None))
                {
                    
                    return true;
                }
            }
            catch (FileNotFoundException)
            {
                return true; //we cannot extract TOC from non-existing file, however we should release the file to check in ExtractTOC (using/Dispose)
            }
            catch (Exception ex)
            {
                Logging.Current.Info("Cannot open the file: " + filePath + "\nException: " + ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// Method to extract TOC from PDF 
        /// </summary>
        /// <param name="filePath">PDF file path</param>
        /// <param name="saveXml">Should save an XML BOOKMARKS file</param>
        public void ExtractTOC(string filePath, bool saveXml = false)
        {
            Stopwatch w = new Stopwatch();
            w.Start();

            // Set on every call because the cap is static and shared. A value of zero or less
            // makes the first nested AddBookmark throw; the catch below logs it, and only entries
            // read before that point are kept.
            Bookmark.MaxNestedBookmarksAllowed = _maxItemsInTocNode;

            XmlReader bmReader = null;
            Bookmark b = null;
            Bookmark parent = null;
            List<Bookmark> result = new List<Bookmark>();
            // iIndex numbers top-level entries from 1, indexNested numbers siblings under the
            // current parent, and lastDepth is the reader depth of the previous Title.
            int iIndex=1;
            int indexNested = 1;
            int lastDepth = 1;
            int lockTryCount = 0;

            // Up to seven 500 ms waits: lockTryCount passes 0 to 5 without stopping, and on the
            // seventh failed probe the check 6 > 5 returns without extracting, about 3.5 s after
            // the first attempt.
            while (!CanReadFile(filePath))
            {
                //sometimes file can be locked right after drop or move process
                Logging.Current.Debug(string.Format("Thread sleep {0} ms (TOCExtractorService.ExtractTOC: while (!CanReadFile(filePath)))", 500));
                Thread.Sleep(500);
                Logging.Current.Info(string.Format("Trying to open file {0}, attempt #{1}", filePath, lockTryCount));

                if (lockTryCount++ > 5)
                {
                    return;
                }
            }

            iTextSharp.text.pdf.PdfReader pdfReader = null;
            try
            {
                // The null second argument is the owner password, so the PDF is opened without
                // one.
                pdfReader = new iTextSharp.text.pdf.PdfReader(new iTextSharp.text.pdf.RandomAccessFileOrArray(filePath), null);
                // Named destinations are fetched lazily, at most once per call, the first time a
                // bookmark refers to one.
                IDictionary<String, String> names = null;
               
                IList<System.util.INullValueDictionary<String, Object>> bookmarksList = iTextSharp.text.pdf.SimpleBookmark.GetBookmark(pdfReader);

                //no TOC -> bug 20240
                if (bookmarksList == null || bookmarksList.Count == 0)
                {
                    // Returning here still runs finally, which closes the reader; no TOC file is
                    // written, and an existing one is left unchanged.
                    return;
                }

                using (MemoryStream ms = new MemoryStream())
                {
                    // The StreamWriter is created with leaveOpen set to true so the export does
                    // not close ms, which is read again below.
                    iTextSharp.text.pdf.SimpleBookmark.ExportToXml(bookmarksList, new StreamWriter(ms, new System.Text.UTF8Encoding(false), 1024, true), "UTF-8", false);

                    // Rewind after writing so that both the optional copy to disk and the parser
                    // start from the beginning.
                    ms.Position = 0;

                    if (saveXml)
                    {
                        SaveBookmarksXml(filePath, ms);
                    }

                    using (bmReader = XmlReader.Create(ms))
                    {
                        bmReader.MoveToContent();

                        while (bmReader.Read())
                        {
                            if (bmReader.NodeType == XmlNodeType.Element)
                            {
                                if (bmReader.Name == "Title")
                                {
                                    if (bmReader.IsStartElement())
                                    {
                                        int iPage = 0;
                                        string targetUrl = null;

                                        // The export's root element is at depth 0, so depth 1 is a
                                        // top-level Title; it starts a new branch and becomes the
                                        // parent for deeper entries.
                                        if (bmReader.Depth == 1) // root level node
                                        {
                                            b = new Bookmark { Index = iIndex++ };
                                            result.Add(b);
                                            parent = b;
                                            lastDepth = bmReader.Depth;
                                        }
                                        else
                                        {
                                            // A deeper Title makes the previous bookmark the
                                            // parent and restarts sibling numbering at 1.
                                            if (bmReader.Depth > lastDepth) //Indent-level of nested Bookmarks increased
                                            {
                                                indexNested = 1;
                                                parent = b;
                                            }
                                            else //Bookmarks level decreased or stayed the same
                                            {
                                                // Climbs one parent per level lost, and does not run
                                                // at all on the same depth. Example: after A (1),
                                                // A.1 (2) and A.1.1 (3), a Title at depth 2 climbs
                                                // once, setting indexNested = A.1's Index + 1 = 2
                                                // and parent = A, so it becomes A's second child.
                                                for (int i = lastDepth - bmReader.Depth; i > 0; i--)
                                                {
                                                    indexNested = parent.Index + 1;
                                                    parent = parent.Parent;
                                                }
                                            }

                                            b = new Bookmark { Index = indexNested++, Parent = parent };
                                            // AddBookmark may turn b into the truncation marker or
                                            // divert it to the overflow list; b is still filled in
                                            // below either way.
                                            parent.AddBookmark(b);
                                            lastDepth = bmReader.Depth;
                                        }

                                        //Page="26 XYZ 86 682 0" Action="GoTo"
                                        //Page="13 XYZ 143 760 0" Action="GoToR"
                                        if (bmReader.GetAttribute("Page") != null)
                                        {
                                            // The leading digits give the page, so "26 XYZ 86 682
                                            // 0" yields 26; a GoToR entry adds one, so "13 XYZ 143
                                            // 760 0" yields 14.
                                            iPage = GetSimplePage(bmReader.GetAttribute("Page"));
                                            if ("GoToR".Equals(bmReader.GetAttribute("Action"), StringComparison.CurrentCultureIgnoreCase))
                                            {
                                                iPage = iPage + 1;
                                            }
                                        }

                                        //check if it is a named destination bookmark
                                        if (bmReader.GetAttribute("Named") != null)
                                        {
                                            if (names == null)
                                            {
                                                //Retrieve pdf catalog-related named destinations
                                                names = iTextSharp.text.pdf.SimpleNamedDestination.GetNamedDestination(pdfReader, false);
                                                // Catalog names are tried first, and only an empty
                                                // result triggers the second lookup.
                                                if (names.Count == 0)
                                                {
                                                    //Retrieve other named destinations not attached to catalog
                                                    names = iTextSharp.text.pdf.SimpleNamedDestination.GetNamedDestination(pdfReader, true);
                                                }
                                            }
                                            // Replaces any page taken from the Page attribute; a
                                            // name that is not in the table gives -1.
                                            iPage = GetPageFromNamed(bmReader.GetAttribute("Named"), names);
                                        }
                                        //File="document.pdf"
                                        if (bmReader.GetAttribute("File") != null)
                                        {
                                            targetUrl = bmReader.GetAttribute("File");
                                        }

                                        // value is in RGB color space, values are 0 ... 1 : <Color>0.4666700 0.5333300 0.6000000</Color>

                                        if (bmReader.GetAttribute("Color") != null)
                                        {
                                            // Components in 0..1 become two-digit hex: "0.4666700
                                            // 0.5333300 0.6000000" gives 119, 136 and 153, i.e.
                                            // "#778899". Any count other than three leaves Color
                                            // unset, and a component that fails to parse counts as
                                            // 0.
                                            var parts = bmReader.GetAttribute("Color").Split(' ');
                                            if (parts.Length == 3)
                                            {
                                                float r;
                                                float.TryParse(parts[0], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out r);
                                                float g;
                                                float.TryParse(parts[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out g);
                                                float blue;
                                                float.TryParse(parts[2], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out blue);
                                                // For a truncation marker this write is ignored,
                                                // since MarkAsTruncated has already filled Color.
                                                b.Color = string.Format("#{0:X2}{1:X2}{2:X2}", (int)Math.Round(r * 255f), (int)Math.Round(g * 255f), (int)Math.Round(blue * 255f));
                                            }
                                        }

                                        // SOB <Style>bold italic</Style> EOB, BO 1 EO
                                        BookmarkStyle style = BookmarkStyle.None;
                                        if (bmReader.GetAttribute("Style") != null)
                                        {
                                            var parts = bmReader.GetAttribute("Style");
                                            if (parts != null)
                                            {
                                                // Case-insensitive substring checks, so "Bold
                                                // Italic" sets both flags (value 3).
                                                style = style | (parts.IndexOf("bold", StringComparison.InvariantCultureIgnoreCase) < 0 ? BookmarkStyle.None : BookmarkStyle.Bold);
                                                style = style | (parts.IndexOf("italic", StringComparison.InvariantCultureIgnoreCase) < 0 ? BookmarkStyle.None : BookmarkStyle.Italic);
                                            }
                                        }
                                        
                                        // Moves from the Title start tag to its content; only a
                                        // text node fills the fields, otherwise the bookmark stays
                                        // in the tree with its defaults.
                                        bmReader.Read();
                                        if (bmReader.NodeType == XmlNodeType.Text)
                                        {
                                            b.Title = bmReader.Value.Trim();
                                            b.Page = iPage;
                                            b.Url = targetUrl;
                                            // A missing style assigns null, which the write-once
                                            // setter takes only while the field is still empty, so
                                            // a marker keeps Italic "YES".
                                            b.Bold = (style & BookmarkStyle.Bold) == BookmarkStyle.Bold ? "YES" : null;
                                            b.Italic = (style & BookmarkStyle.Italic) == BookmarkStyle.Italic ? "YES" : null;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged, not rethrown, and execution continues below, so entries
                // parsed before the failure are still saved.
                Logging.Current.Error(string.Format("Can't extract the toc information from: {0}", filePath), ex);
            }
            finally
            {
                if (pdfReader != null)
                {
                    pdfReader.Close();
                }
            }

            w.Stop();

            TimeSpan ts = w.Elapsed;
            // Prints hours, minutes, seconds and hundredths, so 1,234 ms appears as 00:00:01.23.
            string elapsedTime =
                String.Format(
                "{0:00}:{1:00}:{2:00}.{3:00}",
                ts.Hours,
                ts.Minutes,
                ts.Seconds,
                ts.Milliseconds / 10);

            // No file is written when no top-level bookmark was read.
            if (result.Count > 0)
            {
                BookmarkContainer container = new BookmarkContainer(result);

                // E.g. C:\docs\a.pdf with extension ".toc" gives C:\docs\a.toc.
                string tocPath = Path.Combine(Path.GetDirectoryName(filePath),
                    Path.GetFileNameWithoutExtension(filePath) + _tocExtension);

                Save(container, tocPath);

                foreach (var truncatedBookmark in GetTruncatedBookmarks(result))
                {
                    // The total is overflow + cap + 1: with a cap of 2 and five children the
                    // overflow holds 2, so the message reads 2 of 5.
                    Logging.Current.Warn(
                        $"Nested bookmarks of TOC node '{truncatedBookmark.Title}' were truncated, visible items {_maxItemsInTocNode} of {truncatedBookmark.TruncatedBookMarks.Count + _maxItemsInTocNode + 1}");
                }

                Logging.Current.Info("The toc information extracted from: " + tocPath + " in " + elapsedTime);
            }
        }
      
        private static void SaveBookmarksXml(string filePath, MemoryStream ms)
        {
            // Writes the raw iTextSharp export beside the PDF, e.g. a.pdf becomes a.xml; a failure
            // is only logged, so extraction continues.
            string xmlPath = Path.ChangeExtension(filePath, ".xml");

            try
            {
                using (Stream file = File.Create(xmlPath))
                {
                    ms.WriteTo(file);
                }
            }
            catch (Exception ex)
            {
                Logging.Current.Error("Unable to save XML bookmars to file: " + xmlPath, ex);
            }
            finally
            {
                // Rewinds even after a failed write, so ExtractTOC's parser starts at the
                // beginning of the export.
                ms.Position = 0;
            }
        }

        void Save(BookmarkContainer bookmarks, string path)
        {
            XmlSerializer bookmarkSerializer = new XmlSerializer(typeof(BookmarkContainer));
            // StreamWriter(path) creates or overwrites the file, so any previous TOC is replaced
            // whole.
            using (TextWriter txtStreamWriter = new StreamWriter(path))
            {
                bookmarkSerializer.Serialize(txtStreamWriter, bookmarks);
            }
        }

        /// <summary>
        /// -1 marks an unresolved named destination, both when no table is given and when the key
        /// is absent.
        /// </summary>
        static int GetPageFromNamed(string namedKey, IDictionary<String, String> namedDestinations)
        {
            if (namedDestinations == null)
            {
                return -1;
            }
            if (!namedDestinations.ContainsKey(namedKey))
            {
                return -1;
            }
            // Destination strings are read the same way as Page attributes, by taking their
            // leading digits.
            return GetPageNumber(namedDestinations[namedKey]);

        }

        static int GetSimplePage(string pageString)
        {
            return GetPageNumber(pageString);
        }

        static int GetPageNumber(string pageString)
        {
            // Only digits at the very start count; input without them leaves Captures empty, and
            // indexing it throws.
            Regex r = new Regex(@"^\d+");
            return Int32.Parse(r.Match(pageString).Captures[0].Value);
        }

        /// <summary>
        /// Returns the flagged nodes of this level first, then the results of each child's subtree
        /// in turn. Only nodes with a non-empty overflow list are included.
        /// </summary>
        List<Bookmark> GetTruncatedBookmarks(List<Bookmark> bookmarks)
        {
            List<Bookmark> result = new List<Bookmark>();

            result.AddRange(bookmarks.Where(b=>b.NestedBookmarksTruncated));

            foreach (var bookmark in bookmarks)
            {
                result.AddRange(GetTruncatedBookmarks(bookmark.Bookmarks.ToList()));
            }

            return result;
        }

        /// <summary>
        /// Flags, so both styles combine in one value: Bold | Italic = 3.
        /// </summary>
        [Flags]
        private enum BookmarkStyle
        {
            None = 0,
            Bold = 1,
            Italic = 2
        }


    }

}
