using System;
using App.Responses;
using Dav;

namespace GalsaZa.WebDAV.Client
{
    /// <summary>
    /// Represents the property name and namespace.
    /// </summary>
    [Serializable]
    public sealed class PropertyName
    {
        /// <summary>
        /// Name of the property.
        /// </summary>
        public readonly string Name;

        /// <summary>
        /// Namespace of the property.
        /// </summary>
        public readonly string NamespaceUri;


        /// <summary>
        /// Constructs object.
        /// </summary>
        /// <param name="name">Name of the property.</param>
        /// <param name="namespaceUri">Namespace of the property.</param>
        /// <exception cref="ArgumentNullException"><paramref name="name"/> is NULL.</exception>
        public PropertyName(string name, string namespaceUri)
        {
            Util.CheckArgumentNullOrEmpty(name, DavNames.Name());

            this.Name = name;
            this.NamespaceUri = namespaceUri;
        }

        /// <summary>
        /// Returns string representation of the property.
        /// </summary>
        public override string ToString()
        {
            // A null namespace concatenates as empty, so the result then starts with the splitter.
            return (NamespaceUri + DavNames.NamespaceSplitter() + Name);
        }

        /// <summary>
        /// Determines whether the specified objects are equal.
        /// </summary>
        public static bool operator ==(PropertyName prop1, PropertyName prop2)
        {
            // Casting to object compares references and avoids calling this operator recursively;
            // two nulls are equal.
            if((object)prop1 == null)
                return (object)prop2 == null;

            return prop1.Equals(prop2);
        }

        /// <summary>
        /// Determines whether the specified objects are not equal.
        /// </summary>
        public static bool operator !=(PropertyName prop1, PropertyName prop2)
        {
            // Mirrors the equality operator, with the same cast to avoid recursion.
            if((object)prop1 == null)
                return (object)prop2 != null;

            return !prop1.Equals(prop2);
        }

        /// <summary>
        /// Determines whether the specified objects are equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            // obj is typed as object, so this is a reference comparison rather than the overloaded
            // operator.
            if(this == obj)
            {
                return true;
            }

            PropertyName propertyName = obj as PropertyName;
            if(propertyName == null)
            {
                return false;
            }

            // Name and namespace must both match exactly, with ordinal and case-sensitive
            // comparison. A null namespace equals only another null namespace.
            return object.Equals(this.Name, propertyName.Name) && object.Equals(this.NamespaceUri, propertyName.NamespaceUri);
        }

        /// <summary>
        /// Generates a hash code for the the specified objects.
        /// </summary>
        public override int GetHashCode()
        {
            // Uses the same two fields as Equals, so equal names give equal hashes; a null
            // namespace hashes as 0. The sum wraps on overflow rather than throwing in the default
            // unchecked context.
            return this.Name.GetHashCode() + 29 * (this.NamespaceUri?.GetHashCode() ?? 0);
        }

        /// <summary>
        /// Returns true if this is one of the standard DAV properties.
        /// </summary>
        internal bool IsDavProperty
        {
            get
            {
                // A new array is built on every read, and each entry is compared with Equals, so
                // both name and namespace must match.
                PropertyName[] wellKnownProperties = new PropertyName[]
                {
                    WebDavPropertyNames.StandardProperty15,
                    WebDavPropertyNames.StandardProperty08,
                    WebDavPropertyNames.StandardProperty06,
                    WebDavPropertyNames.StandardProperty12,
                    WebDavPropertyNames.StandardProperty09,
                    WebDavPropertyNames.StandardProperty10,
                    WebDavPropertyNames.StandardProperty18,
                    WebDavPropertyNames.StandardProperty13,
                    WebDavPropertyNames.StandardProperty16
                };

                foreach (PropertyName property in wellKnownProperties)
                {
                    if (this.Equals(property))
                        return true;
                }

                return false;
            }
        }
    }
}
