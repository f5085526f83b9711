/*
 * A list of IChangedItem that also implements IChanges, carrying a new sync token and a
 * more-results flag alongside the items; these start as null and false.
 */
using System.Collections.Generic;

using GalsaZa.WebDAV.Client;

namespace App.WebDav
{
    internal class ChangedItemList : List<IChangedItem>, IChanges
    {
        private string newSyncToken;
        private bool moreResults;

        public string NewSyncToken { get => newSyncToken; set => newSyncToken = value; }

        public bool MoreResults { get => moreResults; set => moreResults = value; }
    }
}
