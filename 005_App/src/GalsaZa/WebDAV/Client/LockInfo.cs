using System;
using System.IO;
using System.Xml;
using System.Threading.Tasks;
using System.Collections.Generic;
using App.Responses;
using Dav;

namespace GalsaZa.WebDAV.Client
{
    /// <summary>
    /// Lock information.
    /// </summary>
    [Serializable]
    public sealed class LockInfo
    {
        /// <summary>
        /// Lock scope. This member is always returned for the active lock.
        /// </summary>
        public readonly LockScope LockScope;

        /// <summary>
        /// Specifies whether lock should be inherited by all the resources in the Collection identified by
        /// the request URI. Indicates whether the lock MUST be inherited by any
        /// members of the collection identified by the Request-URI. Setting
        /// this value to 'true' on non-Collection resources has no effect.<para/>
        /// <para>This member is always returned for the active lock.</para>
        /// </summary>
        public readonly bool Deep;

        /// <summary>
        /// Owner of the lock defined by the client creating the lock. Optional.<para/>
        /// <para>This reserved word can introduce security and privacy issues and should avoided,
        /// unless necessary</para>
        /// </summary>
        public readonly string Owner;

        /// <summary>
        /// Defines the time-out associated with a lock. See 'Timeout Request Header' for more info.<para/>
        /// <para>This member is always returned for the active lock.</para>
        /// </summary>
        public readonly TimeSpan TimeOut;

        /// <summary>
        /// The lock token uniquely identifies a lock.<para/>
        /// <para>This member is always returned for the active lock.</para>
        /// </summary>
        public readonly LockUriTokenPair LockToken;


        /// <summary>
        /// Constructs an object.
        /// </summary>
        /// <param name="lockScope">See <see cref="LockScope"/>.</param>
        /// <param name="deep">See <see cref="Deep"/>.</param>
        /// <param name="owner">See <see cref="Owner"/>.</param>
        /// <param name="timeOut">See <see cref="TimeOut"/>.</param>
        /// <param name="lockToken">See <see cref="LockToken"/>.</param>
        public LockInfo(LockScope lockScope, bool deep, string owner, TimeSpan timeOut, LockUriTokenPair lockToken)
        {
            this.LockScope = lockScope;
            this.Deep = deep;
            this.Owner = owner;
            this.TimeOut = timeOut;
            this.LockToken = lockToken;
        }


        /// <summary>
        /// Converts string to an array of <see cref="LockInfo"/> objects.
        /// </summary>
        /// <param name="prop">WebDav property to convert.</param>
        /// <param name="hrefFromHeader">Href from a request or response header if present.</param>
        internal static async Task<LockInfo[]> ParseLocksAsync(Property prop, Uri hrefFromHeader)
        {
            List<LockInfo> Locks = new List<LockInfo>();

            // Serializing the property back to XML lets every activelock element be found at any
            // depth. A value with no activelock gives an empty array.
            using (StringReader stringReader = new StringReader(await prop.SerializeAsync()))
            using (XmlReader xmlReader = XmlReader.Create(stringReader, Constants.XmlReaderSettings))
            {
                while (xmlReader.ReadToFollowing(DavNames.ActiveLock(), DavNames.WebDavNamespace()))
                {
                    // ReadSubtree keeps each ParseLockAsync call inside one activelock, so its
                    // loop ends at that element's end tag. Disposing the subtree leaves the outer
                    // reader past it, ready for the next match.
                    using (XmlReader lockDiscovery = xmlReader.ReadSubtree())
                    {
                        Locks.Add(await LockInfo.ParseLockAsync(lockDiscovery, hrefFromHeader));
                    }
                }
            }

            return Locks.ToArray();
        }

        /// <summary>
        /// Converts string to <see cref="LockInfo"/> objects.
        /// </summary>
        /// <param name="xmlReader"><see cref="XmlReader"/> to read property value from.</param>
        /// <param name="hrefFromHeader">Href from a request or response header if present.</param>
        internal static async Task<LockInfo> ParseLockAsync(XmlReader xmlReader, Uri hrefFromHeader)
        {
            // A missing timeout element leaves TimeSpan.MaxValue, the same value an infinite
            // timeout gives. A missing owner or locktoken stays null. Scope and depth are required
            // and are checked after the loop.
            bool lockRoot = false;
            LockScope lockscope = LockScope.Exclusive;
            Depth depth = null;
            string owner = null;
            TimeSpan timeOut = TimeSpan.MaxValue;
            LockUriTokenPair lockToken = null;

            await xmlReader.MoveToContentAsync();

            while (await xmlReader.ReadAsync())
            {
                // Only elements in the DAV namespace count. The namespace compare ignores case,
                // and local names are lowercased before matching.
                if (xmlReader.NodeType != XmlNodeType.Element || string.Compare(xmlReader.NamespaceURI, DavNames.WebDavNamespace(), StringComparison.OrdinalIgnoreCase) != 0)
                    continue;

                string localName = xmlReader.LocalName.ToLower();

                if (localName == DavNames.LockScope())
                {
                    lockRoot = true;

                    // Skips text and whitespace to reach the first child element, whose name is
                    // the scope. The name is parsed ignoring case, and an unknown name makes
                    // Enum.Parse throw.
                    while (await xmlReader.ReadAsync() && xmlReader.NodeType != XmlNodeType.Element)
                    { /* Read to a child element. */ }

                    lockscope = (LockScope)Enum.Parse(typeof(LockScope), xmlReader.LocalName, true);
                }
                else if (localName == DavNames.Depth())
                {
                    depth = Depth.Parse(xmlReader.ReadString());
                }
                else if (localName == DavNames.Owner())
                {
                    owner = xmlReader.ReadString().Trim();
                }
                else if (localName == DavNames.Timeout())
                {
                    string timeOutStr = xmlReader.ReadString().Trim().ToLower();

                    if (timeOutStr == DavNames.Infinity())
                    {
                        timeOut = TimeSpan.MaxValue;
                    }
                    else
                    {
                        // Drops the first seven characters as the unit prefix. The rest must be a
                        // whole number of seconds or long.Parse throws; for example 3600 gives a
                        // one-hour timeout.
                        if (timeOutStr.IndexOf(DavNames.Second()) >= 0)
                            timeOutStr = timeOutStr.Remove(0, 7);
                        timeOut = TimeSpan.FromSeconds(long.Parse(timeOutStr));
                    }
                }
                else if (localName == DavNames.LockToken())
                {
                    // The token comes from the first href below locktoken, and a locktoken without
                    // one fails the whole parse. hrefFromHeader then passes through the
                    // LockUriTokenPair argument checks.
                    if (!xmlReader.ReadToDescendant(DavNames.Href(), DavNames.WebDavNamespace()))
                        throw new Exceptions.WebDavException(LocalizedStrings.LocalizedText58());

                    string lockHref = xmlReader.ReadString();
                    lockToken = new LockUriTokenPair(hrefFromHeader, lockHref);
                }
            }

            if(!lockRoot)
                throw new Exceptions.WebDavException(string.Format(LocalizedStrings.LocalizedText01(), DavNames.LockScope()));

            if(depth == null)
                throw new Exceptions.WebDavException(string.Format(LocalizedStrings.LocalizedText01(), DavNames.Depth()));

            // Only an infinite depth marks a deep lock; every other depth value gives false.
            bool deep = depth == Depth.InfiniteDepth;

            return new LockInfo(lockscope, deep, owner, timeOut, lockToken);
        }
    }
}
