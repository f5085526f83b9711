using System;
using System.Collections.Generic;
using App.Responses;
using Dav;

namespace GalsaZa.WebDAV.Client
{
    /// <summary>
    /// Represents an object for searching resources.
    /// </summary>
    [Serializable]
    public sealed class SearchQuery
    {
        /// <summary>
        /// A phrase that should be contained in the content, the name, the title or the comment of resources.
        /// </summary>
        public readonly string Phrase;

        /// <summary>
        /// List of properties to be received in the response (PROP element).
        /// </summary>
        public readonly List<PropertyName> SelectProperties;

        /// <summary>
        /// Allows the "like" search in addition to the regular "freetext" search. True by default.
        /// </summary>
        public bool EnableLike;

        /// <summary>
        /// List of properties that should be included into "like" search.
        /// </summary>
        public readonly List<PropertyName> LikeProperties;

        /// <summary>
        /// Allows the "contains" search in addition to the "like" search. True by default.
        /// </summary>
        public bool EnableContains;

        /// <summary>
        /// Constructs an object.
        /// </summary>
        /// <param name="searchPhrase"><see cref="Phrase"/>.</param>
        /// <param name="enableLike">See <see cref="EnableLike"/>.</param>
        /// <param name="enableContains">See <see cref="EnableContains"/>.</param>
        /// <exception cref="ArgumentNullException"><paramref name="searchPhrase"/> is NULL.</exception>
        public SearchQuery(string searchPhrase, bool enableLike = true, bool enableContains = true)
        {
            // A null or empty phrase is rejected, so every query has something to search for.
            Util.CheckArgumentNullOrEmpty(searchPhrase, DavNames.SearchPhrase());
            this.Phrase = searchPhrase;
            // Starts empty. The list reference is readonly, but callers add the properties they
            // want returned.
            SelectProperties = new List<PropertyName>();

            this.EnableLike = enableLike;
            // The like search starts with one property. Callers may add or remove entries, since
            // only the list reference is readonly.
            this.LikeProperties = new List<PropertyName>(new PropertyName[] { WebDavPropertyNames.StandardProperty08 });

            // Unlike the lists, both flags are plain fields and can change after construction.
            this.EnableContains = enableContains;
        }
    }
}
