using System;
using System.Configuration;
using System.Xml;
using System.Xml.XPath;
using PDFTOCCore.Log;

namespace PDFTOCCore.Configuration
{
    public class TOCExtractorConfiguration
    {
        /// <summary>
        /// Section names are case-sensitive, so the lowercase spelling is tried as a fallback.
        /// </summary>
        static readonly string SectionName = "Settings";

        // "settings" - custom configuration section name, added for fixing bug
        //  14017:  re-add TOC extraction configuration section that disappeared
        static readonly string AlternativeSectionName = "settings";


        readonly XmlNode _configurationSection;

        /// <summary>
        /// TOC extension, e.g. ".aestoc"
        /// </summary>
        string _tocExtension; // content of XML element <suffix>

        /// <summary>
        /// Used if TOC Core automatically selects the files to process
        /// </summary>
        bool _createQueueWatcher; //<CreateQueueWatcher>false</CreateQueueWatcher>
        int _maxDirsAtOnce; //<MaxDirsAtOnce>3</MaxDirsAtOnce>
        int _minAgeSeconds; //<MinDirAgeSeconds>0</MinDirAgeSeconds>
        int _maxAgeSeconds; //<MaxDirAgeSeconds>0</MaxDirAgeSeconds>
        bool _mostRecentDirFirst; //<MostRecentDirFirst>false</MostRecentDirFirst>
        int _dbQueuePoolIntervalSeconds; //<DbQueuePoolIntervalSeconds>1</DbQueuePoolIntervalSeconds>
        int _maxItemsInTocNode; // Max nested bookmarks, 1000

        /// <summary>
        /// XPath that marks a TOC as write-protected; it is replaced by the configured value, or
        /// set to null when the element is absent, which disables protection.
        /// </summary>
        string _protectedTocMarkerPath = "/BOOKMARKS[@version='BACOMMERCIAL']"; // write-protect BOOKMARKS.XML path marker

        /// <summary>
        /// Configuration supplied by the user
        /// </summary>
        public TOCExtractorConfiguration(XmlNode section)
        {
            _configurationSection = section;
          
            FilesStorageConfiguration = new FilesStorageConfiguration();
        }
        
        public string TOCExtension => _tocExtension;

        public XmlNode ConfigurationSection => _configurationSection;

        /// <summary>
        /// Read from XML file
        /// </summary>
        public bool CreateQueueWatcher
        {
            get { return _createQueueWatcher; }
            set { _createQueueWatcher = value; }
        }
        
        /// <summary>
        /// Throws if no "MasterConnection" entry exists, since the lookup returns null.
        /// </summary>
        public string ConnectionString => ConfigurationManager.ConnectionStrings["MasterConnection"].ConnectionString;

        public string ProtectedTocMarkerPath => _protectedTocMarkerPath;

        public int MaxDirsAtOnce
        {
            get { return _maxDirsAtOnce; }
        }

        public int MinAgeSeconds
        {
            get { return _minAgeSeconds; }
        }

        public int MaxAgeSeconds
        {
            get { return _maxAgeSeconds; }
        }

        public bool MostRecentDirFirst
        {
            get { return _mostRecentDirFirst; }
        }

        /// <summary>
        /// Property to access config parameter.
        /// </summary>
        public int DbQueuePoolIntervalSeconds => _dbQueuePoolIntervalSeconds;

        /// <summary>
        /// Property to access config parameter, a custom configuration supplied by user
        /// </summary>
        public int MaxItemsInTocNode => _maxItemsInTocNode;

        public FilesStorageConfiguration FilesStorageConfiguration { get; private set; }
        
        /// <summary>
        /// Read from App.config
        /// </summary>
        /// <exception cref="System.ApplicationException"></exception>
        public static TOCExtractorConfiguration GetConfig()
        {
            // Rereads both sections from disk, so configuration edits take effect without a restart.
            ConfigurationManager.RefreshSection(SectionName);
            ConfigurationManager.RefreshSection(AlternativeSectionName);

            // trying to get "Settings" section
            var config = ConfigurationManager.GetSection(SectionName) as TOCExtractorConfiguration;
            
            if (config == null)
            {
                // failed to read section "Settings", but it still possible find a section "settings" (bug 14017)
                config = ConfigurationManager.GetSection(AlternativeSectionName) as TOCExtractorConfiguration;
            }
            
            if (config == null)
            {
                throw new ApplicationException("You have to provide a configuration to use");
            }
            return config;
        }

        /// <summary>
        /// Called if use TOCExtractorSettingsSectionHandler in custom section
        /// </summary>
        public void Deserialize(XmlNode node)
        {
            // Suffix is required: a missing element throws in ProcessTOCExtension.
            ProcessTOCExtension(node.SelectSingleNode("Suffix"));
            ProcessCreateQueueWatcher(node.SelectSingleNode("CreateQueueWatcher"));
            ProcessProtectedTocMarkerPath(node.SelectSingleNode("ProtectedTocMarkerPath"));
            ProcessMaxDirsAtOnce(node.SelectSingleNode("MaxDirsAtOnce"));
            ProcessMostRecentDirFirst(node.SelectSingleNode("MostRecentDirFirst"));
            ProcessMinAgeSeconds(node.SelectSingleNode("MinDirAgeSeconds"));
            ProcessMaxAgeSeconds(node.SelectSingleNode("MaxDirAgeSeconds"));
            ProcessDbQueuePoolIntervalSeconds(node.SelectSingleNode("DbQueuePoolIntervalSeconds"));
            ProcessMaxItemsInTocNode(node.SelectSingleNode("MaxItemsInTocNode"));
            ProcessSMBConfiguration(node);
        }

        /// <summary>
        /// Whether core can override or generate TOC, taking into account TOC Protection Marker
        /// </summary>
        public bool CanOverrideToc(string tocFile)
        {
            // A missing TOC or a disabled marker always allows writing.
            if (!string.IsNullOrEmpty(_protectedTocMarkerPath) && System.IO.File.Exists(tocFile))
            {
                try
                {
                    var xPathDocument = new XPathDocument(tocFile);
                    var nav = xPathDocument.CreateNavigator();

                    if (nav != null && nav.SelectSingleNode(_protectedTocMarkerPath) != null)
                    {
                        Logging.Current.Info("TOC is write protected: " + tocFile);
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                catch (Exception exc)
                {
                    // An unreadable or malformed TOC counts as unprotected and is overwritten.
                    Logging.Current.Error("Error during testing TOC for protection. TOC will be overriden.", exc);
                    return true;
                }
            }
            else
            {
                return true;
            }
        }

        void ProcessCreateQueueWatcher(XmlNode node)
        {
            _createQueueWatcher = false;

            if (node != null)
            {
                // An unparsable value leaves false, because TryParse writes the default on
                // failure.
                bool.TryParse(node.InnerText, out _createQueueWatcher);
            }
        }

        void ProcessProtectedTocMarkerPath(XmlNode node)
        {
            if (node != null)
            {
                _protectedTocMarkerPath = node.InnerText;
            }
            else
            {
                _protectedTocMarkerPath = null;
            }
        }

        void ProcessTOCExtension(XmlNode node)
        {
            string sToc = node.InnerText;
            // Also true for an empty string, which becomes ".".
            if (sToc.IndexOf('.') != 0) // first char is not '.'
            {
                sToc = "." + sToc;
            }

            _tocExtension = sToc;
        }

        void ProcessMaxDirsAtOnce(XmlNode node)
        {
            _maxDirsAtOnce = 3;

            if (node != null)
            {
                // A failed TryParse writes 0 into the field, replacing the default 3; only a
                // missing element keeps 3.
                int.TryParse(node.InnerText, out _maxDirsAtOnce);
            }
        }

        void ProcessMinAgeSeconds(XmlNode node)
        {
            _minAgeSeconds = 0;

            if (node != null)
            {
                int.TryParse(node.InnerText, out _minAgeSeconds);
            }
        }

        void ProcessMaxAgeSeconds(XmlNode node)
        {
            _maxAgeSeconds = 0;

            if (node != null)
            {
                int.TryParse(node.InnerText, out _maxAgeSeconds);
            }
        }

        void ProcessMostRecentDirFirst(XmlNode node)
        {
            _mostRecentDirFirst = false;

            if (node != null)
            {
                bool.TryParse(node.InnerText, out _mostRecentDirFirst);
            }
        }

        void ProcessSMBConfiguration(XmlNode node)
        {

            FilesStorageConfiguration = new FilesStorageConfiguration
            {
                LocalRootFolder = node.SelectSingleNode("LocalRootFolder")?.InnerText?.ToLower(),
                RemoteRootFolder = node.SelectSingleNode("RemoteRootFolder")?.InnerText?.ToLower(),
                SMBDomainName = node.SelectSingleNode("RemoteServerSMBDomain")?.InnerText,
                SMBUserName = node.SelectSingleNode("RemoteServerSMBUsername")?.InnerText,
                SMBPassword = node.SelectSingleNode("RemoteServerSMBPassword")?.InnerText
            };

        }

        void ProcessDbQueuePoolIntervalSeconds(XmlNode node)
        {
            _dbQueuePoolIntervalSeconds = 1; // default

            if (node != null)
            {
                // If cannot parse, for instance, containes a scting, the default value will be set.
                int value;
                // Unlike the earlier readers, a failed parse keeps the default of 1.
                if (int.TryParse(node.InnerText, out value))
                {
                    _dbQueuePoolIntervalSeconds = value;
                }
            }
        }
        void ProcessMaxItemsInTocNode(XmlNode node)
        {
            _maxItemsInTocNode = 1000; // default value

            if (node != null)
            {
                // If cannot parse, for instance, containes a scting, the default value will be set.
                int value;
                if (int.TryParse(node.InnerText, out value))
                {
                    // Any integer is accepted, including 0 or negative values, which make
                    // AddBookmark throw.
                    _maxItemsInTocNode = value;
                }
            }
        }
    }
}
