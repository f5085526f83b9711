/*
 * Models one table-of-contents entry as an XML-serializable tree node. Children are added through
 * AddBookmark, which caps each node's visible children at the static MaxNestedBookmarksAllowed.
 * The child that arrives when the cap is reached is relabelled as a truncation marker and kept.
 * Every later child goes to a separate overflow list that BookmarkSerialization does not expose.
 * The text setters are write-once, so values set by MarkAsTruncated survive later assignments. The
 * parent link stays out of the XML, and children are serialized through an array property.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace PDFTOCCore.Bookmarks
{
    [XmlRoot("BOOKMARKS1")]
    public sealed class Bookmark
    {
        /// <summary>
        /// Visible children, serialized through BookmarkSerialization; once the cap is reached it
        /// holds MaxNestedBookmarksAllowed + 1 entries, the last being the truncation marker.
        /// </summary>
        private List<Bookmark> _bookMarks = new List<Bookmark>();
        /// <summary>
        /// Children that arrive after the marker; they are kept only in this list and are not part
        /// of BookmarkSerialization.
        /// </summary>
        private List<Bookmark> _truncatedBookMarks = new List<Bookmark>();

        /// <summary>
        /// Static, so one cap is shared by every node; ExtractTOC sets it before building a tree,
        /// and AddBookmark rejects zero or less, including the default 0.
        /// </summary>
        public static int MaxNestedBookmarksAllowed;

        private int _index;
        private string _title;
        private int _page;
        private string _url;
        private Bookmark _parent;
        private string _bold;
        private string _italic;
        private string _color;

        [XmlAttribute("id")]
        public int Index
        {
            get { return _index; }
            set { _index = value; }
        }

        [XmlElement("TITLE")]
        public string Title
        {
            get { return _title; }
            set
            {
                // Write-once: a value is stored only while the field is null or empty, so a marker
                // title set by MarkAsTruncated wins over the parsed title assigned later. Url,
                // Bold, Italic and Color follow the same rule.
                if (string.IsNullOrEmpty(_title))
                {
                    _title = value;
                }
            }
        }

        [XmlElement("PAGE")]
        public int Page
        {
            get { return _page; }
            set { _page = value; }
        }

        [XmlElement(ElementName = "URL")]
        public string Url
        {
            get { return _url; }
            set
            {
                if (string.IsNullOrEmpty(_url))
                {
                    _url = value;
                }
            }
        }

        [XmlElement(ElementName = "BOLD")]
        public string Bold
        {
            get { return _bold; }
            set
            {
                if (string.IsNullOrEmpty(_bold))
                {
                    _bold = value;
                }
            }
        }

        [XmlElement(ElementName = "ITALIC")]
        public string Italic
        {
            get { return _italic; }
            set
            {
                if (string.IsNullOrEmpty(_italic))
                {
                    _italic = value;
                }
            }
        }

        [XmlElement(ElementName = "COLOR")]
        public string Color
        {
            get { return _color; }
            set
            {
                if (string.IsNullOrEmpty(_color))
                {
                    _color = value;
                }
            }
        }
        
        /// <summary>
        /// Excluded from XML because it points back up the tree; ExtractTOC uses it to climb when
        /// the outline depth decreases.
        /// </summary>
        [XmlIgnore]
        public Bookmark Parent
        {
            get {return _parent; }
            set { _parent = value; }
        }


        [XmlIgnore]
        public IReadOnlyList<Bookmark> Bookmarks => _bookMarks;

        /// <summary>
        /// True only when more than cap + 1 children arrived; exactly cap + 1 children produce a
        /// marker but leave this false.
        /// </summary>
        public bool NestedBookmarksTruncated => _truncatedBookMarks.Count > 0;

        public IReadOnlyList<Bookmark> TruncatedBookMarks => _truncatedBookMarks;

        internal void AddBookmark(Bookmark bookmark)
        {
            if (MaxNestedBookmarksAllowed <= 0)
            {
                throw new ArgumentException("Incorrect value of Max Nested Bookmarks Allowed");
            }

            // Example with a cap of 2 and five children: the first two are stored here, the third
            // is marked and stored as a third visible entry, and the fourth and fifth go to
            // _truncatedBookMarks.
            if (Bookmarks.Count < MaxNestedBookmarksAllowed)
            {
                _bookMarks.Add(bookmark);
            }
            else
            {
                if (Bookmarks.Count == MaxNestedBookmarksAllowed) // is this move first time?
                {
                    // special handling for the last item to distinguish it 
                    // from items that are out of range, we should mark that
                    // node was truncated.
                    bookmark.MarkAsTruncated();
                    _bookMarks.Add(bookmark);
                }
                else
                {
                    _truncatedBookMarks.Add(bookmark);
                }
            }
        }

        internal void MarkAsTruncated()
        {
            // These values persist because the setters are write-once and ExtractTOC adds each
            // bookmark before it assigns the title, color and style.
            Title = "TOC Truncated (too long)";
            Color = "#FF0000";
            Italic = "YES";
        }

        [XmlArray("BOOKMARKS")]
        [XmlArrayItem("BOOKMARK")]
        public Bookmark[] BookmarkSerialization
        {
            get
            {
                // Null only after the setter received null; otherwise the array is a fresh copy,
                // so changing it does not change the children.
                if (_bookMarks == null)
                {
                    return null;
                }
                return _bookMarks.ToArray();
            }
            set
            {
                if (value == null)
                {
                    _bookMarks = null;
                    return;
                }
                // Copies the incoming array, which is how XmlSerializer restores children; the cap
                // in AddBookmark is not applied on this path.
                _bookMarks = new List<Bookmark>(value);
            }
        }
    }
}
