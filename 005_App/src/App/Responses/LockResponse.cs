/*
 * Builds a LockResponse from a lock reply. The root element of the body is captured as a Property,
 * lock entries are parsed from it by LockInfo.ParseLocksAsync, and one entry is kept together with
 * the HTTP status and its description. Any parse failure, including an empty lock list, is
 * rethrown as a PropertyException that carries the URI and the property name.
 */
using System;
using System.IO;
using System.Xml;
using GalsaZa.WebDAV.Client;
using GalsaZa.WebDAV.Client.Exceptions;
using System.Threading.Tasks;
using System.Threading;
using Dav;
using App.WebDav;

namespace App.Responses
{
    class LockResponse : IResponse
    {
        public readonly string Description;
        public readonly HttpStatus Status;
        public readonly LockInfo Lock;

        LockResponse(string description, HttpStatus status, LockInfo lockInfo)
        {
            this.Description = description;
            this.Status = status;
            this.Lock = lockInfo;
        }

        public static async Task<LockResponse> FromResponseAsync(IWebResponse response, Uri uri)
        {
            HttpStatus status = response.Status;

            Property property = null;
            using (Stream stream = await response.GetResponseStreamAsync())
            using (XmlReader reader = XmlReader.Create(stream, Constants.XmlReaderSettings))
            {
                // Moves past the XML declaration and whitespace to the root element, whose name,
                // namespace and inner XML make up the Property.
                await reader.MoveToContentAsync();
                property = new Property(reader.LocalName, reader.NamespaceURI, reader.ReadInnerXml());
            }

            LockInfo lockInfo;
            try
            {
                LockInfo[] locks = await LockInfo.ParseLocksAsync(property, uri);
                // This throw happens inside the try, so an empty list also reaches the caller as a
                // PropertyException, with this WebDavException as its inner exception.
                if (locks.Length == 0)
                {
                    throw new WebDavException(LocalizedStrings.LocalizedText65());
                }
                // When several locks are returned, the last one wins; for example, three entries
                // give locks[2].
                lockInfo = locks[locks.Length - 1];
            }
            catch (Exception ex)
            {
                throw new PropertyException(LocalizedStrings.LocalizedText35(), uri, property.Name, null, HttpStatus.OK, ex);
            }
            return new LockResponse(status.Description, status, lockInfo);
        }

    }
}
