using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace PDFTOCCore.Bookmarks {
    /// <summary>
    /// Holds a collection of bookmark instances, suitable for serialization.
    /// </summary>
    [XmlRootAttribute("BOOKMARKS")]
    public class BookmarkContainer {

        /// <summary>
        /// Stays null when built by the parameterless constructor and not set, so readers of
        /// Bookmarks must allow for null.
        /// </summary>
        private Bookmark[] _bookmarks;

        /// <summary>
        /// Initializes a new instance of the <see cref="BookmarkContainer"/> class.
        /// </summary>
        public BookmarkContainer() {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BookmarkContainer"/> class.
        /// </summary>
        /// <param name="bookmarks">The bookmarks.</param>
        public BookmarkContainer(List<Bookmark> bookmarks) {
            // A null list is rejected here, but an empty list gives an empty array.
            if (bookmarks == null) {
                throw new ArgumentNullException("bookmarks");
            }

            // Copied to an array so later changes to the caller's list do not alter this
            // container.
            _bookmarks = bookmarks.ToArray();
        }

        /// <summary>
        /// Gets or sets the bookmarks.
        /// </summary>
        [XmlElement("BOOKMARK")]
        public Bookmark[] Bookmarks {
            get { return _bookmarks; }
            set { _bookmarks = value; }
        }

    }
}
