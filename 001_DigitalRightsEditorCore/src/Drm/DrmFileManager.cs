/*
 * Reads and writes DrmFile objects as XML through XmlSerializer, serving as the plain-text stream
 * reader and writer behind the base class's path-based read and save methods. Saving writes line
 * breaks as bare "\n". Reading turns line breaks back into "\r\n" in the permission messages and
 * in the Description and LegalText of whichever file or folder part is present.
 */
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace DigitalRightsEditor.Core.Drm
{
    /// <summary>
    /// Drm File Manager
    /// </summary>
    public class DrmFileManager : DrmFileManagerBase, IDrmFileManager
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DrmFileManager"/> class.
        /// </summary>
        public DrmFileManager()
            : base(null)
        {
            // No tasks
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DrmFileManager"/> class.
        /// </summary>
        /// <param name="templateDrmPath">The template DRM path.</param>
        public DrmFileManager(string templateDrmPath)
            : base(templateDrmPath)
        {
            // No tasks
        }

        internal override DrmFile ReadDrmFile(Stream inputStream)
        {
            XmlSerializer deserializer = new XmlSerializer(typeof(DrmFile));
            using (XmlReader reader = XmlReader.Create(inputStream))
            {
                var result = (DrmFile)deserializer.Deserialize(reader);
                // Line endings are normalized before the object is returned, so callers only see
                // "\r\n" in these fields.
                PostprocessEndLineCharacters(result);
                return result;
            }
        }

        internal override void SaveDrmFile(DrmFile drmFile, Stream outputStream)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(DrmFile));
            // With Replace handling, newlines inside text values are also written as "\n", which
            // matches what ConvertToCRLF undoes on read.
            var settings = new XmlWriterSettings {NewLineChars = "\n", NewLineHandling = NewLineHandling.Replace};
            using (XmlWriter writer = XmlTextWriter.Create(outputStream, settings))
            {
                serializer.Serialize(writer, drmFile);
            }
        }

        private static void PostprocessEndLineCharacters(DrmFile drmFile)
        {
            if (drmFile != null)
            {
                if (drmFile.DrmPermissions != null)
                {
                    drmFile.DrmPermissions.AllowedToViewMessage = ConvertToCRLF(drmFile.DrmPermissions.AllowedToViewMessage);
                    drmFile.DrmPermissions.WarnExpirationMessage = ConvertToCRLF(drmFile.DrmPermissions.WarnExpirationMessage);
                }

                // Both parts go through the DrmObject overload; whichever one is null is skipped
                // there.
                PostprocessEndLineCharacters(drmFile.DrmFileInfo);
                PostprocessEndLineCharacters(drmFile.DrmFolderInfo);
            }
        }

        private static void PostprocessEndLineCharacters(DrmObject drmObj)
        {
            if (drmObj != null)
            {
                drmObj.Description = ConvertToCRLF(drmObj.Description);
                drmObj.LegalText = ConvertToCRLF(drmObj.LegalText);
            }
        }

        private static string ConvertToCRLF(string value)
        {
            if (value != null)
            {
                // Collapsing "\r\n" first keeps existing pairs from becoming "\r\r\n": "a\r\nb\nc"
                // becomes "a\nb\nc", then "a\r\nb\r\nc". A lone "\r" is left as is.
                value = value.Replace("\r\n", "\n");
                value = value.Replace("\n", "\r\n");
            }

            return value;
        }
    }
}
