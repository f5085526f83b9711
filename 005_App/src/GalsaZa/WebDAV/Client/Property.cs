using System;
using System.Text;
using System.Xml;
using System.Threading.Tasks;
using App.Responses;
using Dav;

namespace GalsaZa.WebDAV.Client
{
    /// <summary>
    /// Represents a property associated with a resource. Allows to invoke PROPPATCH command.
    /// </summary>
    [Serializable]
    public class Property
    {
        /// <summary>
        /// Constructs an object represeinting an XML element.
        /// </summary>
        /// <param name="name"><see cref="PropertyName"/> Name and namespace of the property.</param>
        /// <param name="value">Value of the property.</param>
        /// <exception cref="ArgumentNullException"><paramref name="name"/> or <paramref name="value"/> arguments are NULL.</exception>
        public Property(PropertyName name, string value)
        {
            Util.CheckArgumentNull(name, DavNames.Name());
            // The value must be non-null, though an empty string is accepted.
            Util.CheckArgumentNull(value, DavNames.Value());

            this.Name = name;
            this.stringVal = value;
        }

        /// <summary>
        /// Constructs an object.
        /// </summary>
        /// <param name="name">Name of the property.</param>
        /// <param name="nameSpace">Namespace of the property.</param>
        /// <param name="value">Value of the property.</param>
        /// <exception cref="ArgumentNullException"><paramref name="value"/> argument is NULL.</exception>
        public Property(string name, string nameSpace, string value)
        {
            // The name is not checked here; the PropertyName constructor rejects a null or empty
            // name.
            Util.CheckArgumentNull(value, DavNames.Value());

            this.Name = new PropertyName(name, nameSpace);
            this.stringVal = value;
        }

        /// <summary>
        /// Property name.
        /// </summary>
        public readonly PropertyName Name;

        /// <summary>
        /// Property value.
        /// </summary>
        private string stringVal;

        /// <summary>
        /// Returns or sets string property value.
        /// </summary>
        public string StringValue
        {
            get
            {
                string value = this.stringVal.Trim();
                // A wrapped value loses 9 leading and 3 trailing characters of the trimmed text. A
                // trimmed length of 20 returns the 8 characters from index 9.
                if (value.StartsWith(DavNames.CDataStart()) && value.EndsWith(DavNames.CDataEnd()))
                {
                    return value.Substring(9, value.Length - 12);
                }

                // Unwrapped values come back untrimmed; the trimmed copy is only used for the
                // wrapper test.
                return this.stringVal;
            }
            set
            {
                this.stringVal = value;
            }
        }

        /// <summary>
        /// Returns string representation of the property.
        /// </summary>
        public override string ToString()
        {
            return Name.ToString();
        }


        /// <summary>
        /// Constructs property as string in XML format.
        /// </summary>
        internal async Task<string> SerializeAsync()
        {
            StringBuilder stringBuilder = new StringBuilder();
            using (XmlWriter xmlWriter = XmlWriter.Create(stringBuilder, Constants.XmlWriterSettingsOmitXmlDecl))
            {
                await xmlWriter.WriteStartDocumentAsync();
                await xmlWriter.WriteStartElementAsync(string.Empty, Name.Name, Name.NamespaceUri);
                // WriteRaw copies the value without escaping, so it must already be well-formed
                // XML content for ParseLocksAsync to reread it.
                await xmlWriter.WriteRawAsync(stringVal);
                await xmlWriter.WriteEndElementAsync();
                await xmlWriter.WriteEndDocumentAsync();
            }
            return stringBuilder.ToString();
        }
    }
}
