using System.Collections.Generic;
using GalsaZa.WebDAV.Client;

namespace GalsaZa.WebDav.BrowserControl
{
    /// <summary>
    /// Tokens of the locks this client holds, by item URL.
    /// </summary>
    public class LockCollection
    {
        private readonly Dictionary<string, string> tokens = new Dictionary<string, string>();

        /// <summary>
        /// The lock token of the item, or null when this client holds no lock on it.
        /// </summary>
        public string this[IHierarchyItem item]
        {
            get
            {
                lock (tokens)
                {
                    return tokens.TryGetValue(item.Href.AbsoluteUri, out string token) ? token : null;
                }
            }
            set
            {
                lock (tokens)
                {
                    tokens[item.Href.AbsoluteUri] = value;
                }
            }
        }

        public void Remove(IHierarchyItem item)
        {
            lock (tokens)
            {
                tokens.Remove(item.Href.AbsoluteUri);
            }
        }
    }
}
