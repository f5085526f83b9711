using System.Configuration;
using System.Xml;

namespace PDFTOCCore.Configuration
{
#pragma warning disable 612
    /// <summary>
    /// Used to configure tha TOCExtractorConfiguration at app.config by a client
    /// </summary>
    public class TOCExtractorSettingsSectionHandler : IConfigurationSectionHandler
    {
        /// <summary>
        /// Creates the instance of the TOCExtractorConfiguration
        /// </summary>
        public virtual object Create(object parent, object configContext, XmlNode section)
        {
            // The section node is kept as-is and also parsed into typed values.
            TOCExtractorConfiguration settings = new TOCExtractorConfiguration(section);

            settings.Deserialize(section);

            return settings;
        }

    }
#pragma warning restore 612
}
