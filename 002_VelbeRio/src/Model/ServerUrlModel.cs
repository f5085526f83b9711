using System;
using System.Linq;
using System.Configuration;
using System.IO;
using System.Xml;
using VelbeRio;
using System.Windows.Forms;


namespace VelbeRio.Model
{
	/// <summary>
	/// Model class for creating XML serializable URLs information.
	/// </summary>
	/// <remarks>
	/// This class contains only properties that will be serialized in URLs.config file.
	/// </remarks>
	public class ServerUrlModel
	{
		private string _ServerUrl = "https://www.docsportal.example";
		private string _serverMFB_Url = "https://www.docsportal.example";
		/// <summary>
		/// ConsoleUrl is a separate host; the launch paths and the desktop authentication URLs are
		/// joined to it.
		/// </summary>
		private string _ConsoleUrl = "https://console.docsportal.example";

		#region Private URLs

		/// <summary>
		/// Page to be open after user is logged in
		/// </summary>
		private string _loginSuccessUrl = "Common/User/LoginSuccessful.asp";
		private string _loginSuccessHtml = "Common/User/LoginSuccessful.htm";
		/// <summary>
		/// Has no placeholders, so the wrapper's result can be used without string.Format.
		/// </summary>
		private string _attemptLogOnUrl = "web_console_redirect/Account/DesktopConsoleAuthenticate?contenttype=json";
		
		/// <summary>
		/// Page to be open after user tried to log in, but login was failed
		/// </summary>
		private string _loginFailedUrl = "Common/User/LogOnFailed.asp";
		
		/// <summary>
		/// The wrapper joins these launch paths to ConsoleUrl. They take no placeholders and differ
		/// only in their first segment.
		/// </summary>
		private string _LaunchWebsiteUrl = "AvDocs/Login";
		private string _LaunchWebsiteUrlBA = "Bombardier/Login";
		private string _LaunchWebsiteUrlRalsaro = "Ralsaro/Login";
	    private string _LaunchWebsiteUrlDalneFen = "DHC-FD/Login";
        private string _LaunchWebsiteUrlBRATATRO = "BRATATRO-FD/Login";
        /// <summary>
        /// Resolved once per instance from the application's base directory rather than the current
        /// working directory, so the executable is looked for next to the application.
        /// </summary>
        private string[] _LaunchDrmPath = { Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DigitalRightsEditor.exe") };

        /// <summary>
        /// Logoff page URL
        /// </summary>
        private string _logoutUrl = "Common/User/managed/mfbShare/foldermanager/unshareGroundConsole.asp?vFleet={0}&vKuserDirs={1}";

		/// <summary>
		/// Console window page URL 
		/// </summary>
		private string _dashboardUrl = "Dashboard/index.aspx?u={0}&CurrentACKuser={1}&CodeID={2}&ConsoleVersion={3}&Branding={4}&SessionID={5}&SessionKey={6}";

		/// <summary>
		/// Aircraft Repository URL 
		/// </summary>
		private string _aircraftRepositoryUrl = "LibraryManagement/OpenVD.aspx?kuserdir={0}&Library=aircraft&SessionID={1}&SessionKey={2}&ConsoleVersion={3}&Branding={4}";
		/// <summary>
		/// Same value as _fleetRepositoryFolderUrl, but each is a separate field, so editing one
		/// leaves the other unchanged. The trailing slash marks a folder and survives
		/// BuildFullPath.
		/// </summary>
		private string _aircraftRepositoryFolderUrl = "{0}_groundconsole_{1}/";

		/// <summary>
		/// Aircraft Type Repository URL  
		/// </summary>
		private string _TypeRepositoryUrl = "LibraryManagement/OpenVD.aspx?kuserdir={0}&Library=type&SessionID={1}&SessionKey={2}&ConsoleVersion={3}&Branding={4}";
		private string _TypeRepositoryFolderUrl = "{0}_type_{1}/";

		/// <summary>
		/// Flight Repository URL 
		/// </summary>
		private string _FlightRepositoryUrl = "LibraryManagement/OpenVD.aspx?kuserdir={0}&Library=flight&SessionID={1}&SessionKey={2}&ConsoleVersion={3}&Branding={4}";
		private string _FlightRepositoryFolderUrl = "{0}_flight_{1}/";

		/// <summary>
		/// Fleet Repository URL 
		/// </summary>
		private string _fleetRepositoryUrl = "LibraryManagement/OpenVD.aspx?kuserdir={0}&Library=fleet&SessionID={1}&SessionKey={2}&ConsoleVersion={3}&Branding={4}";
		private string _fleetRepositoryFolderUrl = "{0}_groundconsole_{1}/";

		/// <summary>
		/// Fleet Flight Reports URL
		/// </summary>
		private string _fleetFltReportsUrl = "Common/User/managed/mfbShare/FolderManager/webdav_obdssync.asp?vDir={0}_FLT_Reports&tPath=d:\\zensarex\\kuserdir\\{1}\\FLT_Reports\\";
		/// <summary>
		/// Folder template with two placeholders; BuildFullPath keeps its trailing slash.
		/// </summary>
		private string _fleetFltReportsFolderUrl = "{0}_FLT_Reports_{1}/";

		/// <summary>
		/// Fleet Monitor Status URL 
		/// </summary>
		private string _fleetStatusUrl = "MonitorStatus/MonitorStatus.aspx?fleet={0}&CustomLogin={1}&CodeID={2}&SessionID={3}&SessionKey={4}&HideFilter=Y&ConsoleVersion={5}&Branding={6}";
		/// <summary>
		/// Filtered status pages take no session id, session key or HideFilter. ConsoleVersion is
		/// therefore {3} here but {5} in _fleetStatusUrl.
		/// </summary>
		private string _fleetStatusUrlFiltered = "MonitorStatus/MonitorStatusMenu.aspx?fleet={0}&CustomLogin={1}&CodeID={2}&ConsoleVersion={3}&Branding={4}";

		/// <summary>
		/// Pubs Monitor Status URL 
		/// </summary>
		private string _PubsStatusUrl = "MonitorStatus/SubscriptionsStatus.aspx?kuser={0}&CodeID={1}&ConsoleVersion={2}&Branding={3}";

		/// <summary>
		/// Aircraft Monitor Status URL 
		/// </summary>
		private string _aircraftStatusUrl = "MonitorStatus/MonitorStatus.aspx?fleet={0}&FilterSingleTail={1}&CustomLogin={2}&CodeID={3}&SessionID={4}&SessionKey={5}&HideFilter=Y&ConsoleVersion={6}&Branding={7}";
		/// <summary>
		/// The filtered aircraft variant also drops the session values, so ConsoleVersion moves
		/// from {6} to {4}.
		/// </summary>
		private string _aircraftStatusUrlFiltered = "MonitorStatus/MonitorStatusMenu.aspx?fleet={0}&FilterSingleTail={1}&CustomLogin={2}&CodeID={3}&ConsoleVersion={4}&Branding={5}";
		/// <summary>
		/// The wrapper joins this page to the ServerUrl host. It takes four placeholders.
		/// </summary>
		private string _AircraftStatusSingleACUrl = "Common/Filesync/genStatusZENSAREXSyncConsoleSingleAC.asp?kuserdir={0}&CodeID={1}&ConsoleVersion={2}&Branding={3}";

		/// <summary>
		/// Type Monitor Status URL 
		/// </summary>
		private string _typeStatusUrl = "MonitorStatus/MonitorStatus.aspx?fleet={0}&CustomLogin={1}&CodeID={2}&SessionID={3}&SessionKey={4}&HideFilter=Y&AcModel={5}&ConsoleVersion={6}&Branding={7}";
		/// <summary>
		/// Identical to _fleetStatusUrlFiltered. Unlike _typeStatusUrl, it has no AcModel
		/// placeholder.
		/// </summary>
		private string _typeStatusUrlFiltered = "MonitorStatus/MonitorStatusMenu.aspx?fleet={0}&CustomLogin={1}&CodeID={2}&ConsoleVersion={3}&Branding={4}";

        /// <summary>
        /// Configuration Menu URL
        /// </summary>
        private string _configurationMenuUrl = "ExtraFeatures/ConfigurationMenu.aspx?u={0}&p={1}&CurrentACKuser={2}&CodeID={3}&ConsoleVersion={4}&Branding={5}&SessionID={6}&SessionKey={7}&autoredirectToPage={8}";

		/// <summary>
		/// Fleet Stage Page URL 
		/// </summary>
		private string _stageFleetUpdateUrl = "LibraryManagement/stage.aspx?kuserdir={0}&Library=fleet&SpecialLogin={1}&CodeID={2}&LoggedInUser={3}&ConsoleVersion={4}&Branding={5}";
		private string _stageAircraftUpdateUrl = "LibraryManagement/stage.aspx?kuserdir={0}&Library=aircraft&SpecialLogin={1}&CodeID={2}&LoggedInUser={3}&ConsoleVersion={4}&Branding={5}";
		/// <summary>
		/// CurrentType is inserted at {1}, so every later index is one higher than in the other
		/// stage templates. For example, Branding is {6} here and {5} elsewhere.
		/// </summary>
		private string _stageTypeUpdateUrl = "LibraryManagement/stage.aspx?kuserdir={0}&Library=type&CurrentType={1}&SpecialLogin={2}&CodeID={3}&LoggedInUser={4}&ConsoleVersion={5}&Branding={6}";
		private string _stageFlightUpdateUrl = "LibraryManagement/stage.aspx?kuserdir={0}&Library=flight&SpecialLogin={1}&CodeID={2}&LoggedInUser={3}&ConsoleVersion={4}&Branding={5}";
		private string _stagePubsUpdateUrl = "LibraryManagement/stage.aspx?kuserdir={0}&Library=pubs&SpecialLogin={1}&CodeID={2}&LoggedInUser={3}&IsPubFleet=Y&ConsoleVersion={4}&Branding={5}";

		/// <summary>
		/// Aircraft Tail Number Lookup 
		/// </summary>
		private string _getTailNumberUrl = "Inquiry/GetACForLogin.aspx?Login={0}&Password={1}&ConsoleVersion={2}&Branding={3}";

		/// <summary>
		/// Console Menu Configuration Lookup 
		/// </summary>
		private string _getConsoleMenuConfigurationUrl = "Inquiry/GetConsoleMenuConfiguration.aspx?kuserdir={0}&CurrentACKuser={1}&CodeID={2}&ConsoleVersion={3}&Branding={4}&SessionID={5}&SessionKey={6}";

		/// <summary>
		/// Change Login Assignment Url
		/// </summary>
		private string _LogOnAssignmentUrl = "changegroup/LoginAssignments.asp?UserId={0}";

		/// <summary>
		/// LocalMasterFolder File Name
		/// </summary>
		private string _localMasterFolder = "C:\\CONSOLEDOCS\\";

		/// <summary>
		/// LocalFleetFolder File Name
		/// </summary>
		private string _localFleetFolder = "C:\\CONSOLEDOCS\\FLEET\\";

		/// <summary>
		/// LocalAircraftFolder File Name
		/// </summary>
		private string _localAircraftFolder = "C:\\CONSOLEDOCS\\AIRCRAFT\\";

		/// <summary>
		/// LocalTypeFolder File Name
		/// </summary>
		private string _localTypeFolder = "C:\\CONSOLEDOCS\\AIRCRAFT_TYPE\\";

		/// <summary>
		/// LocalFlightFolder File Name
		/// </summary>
		private string _localFlightFolder = "C:\\CONSOLEDOCS\\FLIGHT\\";

        /// <summary>
        /// Path for preview Aircraft User Manual. Launches preview mode.
        /// </summary>
        private string _PreviewAircraftUrl = "LibraryManagement/Preview.aspx?kuserdir={0}&Library=aircraft&LoggedInUser={1}&SessionID={2}&SessionKey={3}&PreviewServerName={4}&ConsoleVersion={5}&Branding={6}&SkipReindex={7}&ReadOnlyAccess={8}";
        private string _PreviewPubsUrl = "LibraryManagement/Preview.aspx?kuserdir={0}&Library=pubs&LoggedInUser={1}&SessionID={2}&SessionKey={3}&PreviewServerName={4}&ConsoleVersion={5}&Branding={6}&SkipReindex={7}&ReadOnlyAccess={8}";
        private string _PreviewFleetUrl = "LibraryManagement/Preview.aspx?kuserdir={0}&Library=fleet&LoggedInUser={1}&SessionID={2}&SessionKey={3}&PreviewServerName={4}&ConsoleVersion={5}&Branding={6}&SkipReindex={7}&ReadOnlyAccess={8}";
        /// <summary>
        /// CurrentType at {1} shifts the later indices by one compared with the aircraft, pubs and
        /// fleet previews. This template has ten placeholders instead of nine.
        /// </summary>
        private string _PreviewTypeUrl = "LibraryManagement/Preview.aspx?kuserdir={0}&Library=type&CurrentType={1}&LoggedInUser={2}&SessionID={3}&SessionKey={4}&PreviewServerName={5}&ConsoleVersion={6}&Branding={7}&SkipReindex={8}&ReadOnlyAccess={9}";
        /// <summary>
        /// CodeID takes {1} here, so this template also has ten placeholders, in the same layout as
        /// _PreviewTypeUrl.
        /// </summary>
        private string _PreviewFlightUrl = "LibraryManagement/Preview.aspx?kuserdir={0}&Library=flight&CodeID={1}&LoggedInUser={2}&SessionID={3}&SessionKey={4}&PreviewServerName={5}&ConsoleVersion={6}&Branding={7}&SkipReindex={8}&ReadOnlyAccess={9}";
								
		/// <summary>
		/// Path for Session Creation.
		/// </summary>
		private string _CreateSessionUrl = "SessionControl/CreateSession.aspx?fleet={0}&ConsoleVersion={1}&Branding={2}";

		/// <summary>
		/// Path for Session Closing.
		/// </summary>
		private string _CloseSessionUrl = "SessionControl/CloseSession.aspx?SessionId={0}&ConsoleVersion={1}&Branding={2}";

		/// <summary>
		/// Path for Session KeepAlive.
		/// </summary>
		private string _KeepAliveSessionUrl = "SessionControl/KeepAliveSession.aspx?SessionId={0}&SessionKey={1}&Timestamp={2}&ConsoleVersion={3}&Branding={4}";

		/// <summary>
		/// Path for getting the number of sessions for a Fleet.
		/// </summary>
		private string _SessionCountUrl = "SessionControl/SessionCount.aspx?fleet={0}&ConsoleVersion={1}&Branding={2}";

		/// <summary>
		/// Path for support email
		/// </summary>
		private string _SupportUrl = "Common/ContactUs.aspx?CodeId={0}&ConsoleVersion={1}&Branding={2}";

		/// <summary>
		/// Reset Password Page
		/// </summary>
		private string _RestorePasswordUrl = "ExtraFeatures/ChangePwd/ForgotPassword.aspx";

		/// <summary>
		/// Service URL to determine is update to the console required
		/// </summary>
		private string _VersionUpdateInfoUrl = @"Services/WinConsoleUpdater.asmx/GetLatestVersion";

		#endregion

		/// <summary>
		/// The proxy currently assigned to the application.
		/// </summary>
		public AppProxy _currentProxy { get; set; }


		#region public fields
		/// <summary>
		/// Path for server URLs.		
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute()]
		public string ServerUrl
		{
			get
			{
				return _ServerUrl;
			}
		}

		/// <summary>
		/// Path for web console URL.
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute()]
		public string ConsoleUrl
		{
			get
			{
				return _ConsoleUrl;
			}
		}

		/// <summary>
		/// Path for server URLs.		
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute()]
		public string ServerUrlWebdav
		{
			get
			{
				// Follows the same rule as ServerUrlASPX, using WebDavServerDomainName.
				return "https://" + WebDavServerDomainName;
			}
		}

		/// <summary>
		/// Path for server URLs.		
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute()]
		public string ServerUrlASPX
		{
			get
			{
				return "https://" + PrimaryServerDomainName;
			}
		}

        [System.Xml.Serialization.XmlElementAttribute()]
        public string ServerMFBUrl
        {
            get
            {
                return _serverMFB_Url;
            }
        }


		

        /// <summary>
        /// Path for server URLs.		
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()]
		public string StageFleetUpdateUrl
		{
			get
			{
				return _stageFleetUpdateUrl;
			}
		}

		/// <summary>
		/// Path for server URLs.		
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute()]
		public string StageTypeUpdateUrl
		{
			get
			{
				return _stageTypeUpdateUrl;
			}
		}
		/// <summary>
		/// Path for server URLs.		
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute()]
		public string StageFlightUpdateUrl
		{
			get
			{
				return _stageFlightUpdateUrl;
			}
		}
		/// <summary>
		/// Path for server URLs.		
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute()]
		public string StageAircraftUpdateUrl
		{
			get
			{
				return _stageAircraftUpdateUrl;
			}
		}

		/// <summary>
		/// Path for server URLs.		
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute()]
		public string StagePubsUpdateUrl
		{
			get
			{
				return _stagePubsUpdateUrl;
			}
		}

        /// <summary>
        /// Path to Configuration Menu page
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()]
        public string ConfigurationMenuUrl
        {
            get
            {
                return _configurationMenuUrl;
            }
        }

        /// <summary>
        /// Path for Fleet Monitor Status URL.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()]
		public string FleetStatusUrl
		{
			get
			{
				return _fleetStatusUrl;
			}
		}

		/// <summary>
		/// Path for Fleet Monitor Status URL.
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute()]
		public string FleetStatusUrlFiltered
		{
			get
			{
				return _fleetStatusUrlFiltered;
			}
		}

		/// <summary>
		/// Path for Pubs Monitor Status URL.
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute()]
		public string PubsStatusUrl
		{
			get
			{
				return _PubsStatusUrl;
			}
		}

		/// <summary>
		/// Path for Fleet Repository Folder.		
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute()]
		public string FleetRepositoryFolderUrl
		{
			get
			{
				return _fleetRepositoryFolderUrl;
			}
		}

		/// <summary>
		/// Path for Fleet Flight Reports Folder.
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute()]
		public string FleetFltReportsFolderUrl
		{
			get
			{
				return _fleetFltReportsFolderUrl;
			}
		}
		
		/// <summary>
		/// Path for Fleet Repository URLs.		
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute()]
		public string FleetRepositoryUrl
		{
			get
			{
				return _fleetRepositoryUrl;
			}
		}

		/// <summary>
		/// Path for Fleet Flight Reports URLs.
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute()]
		public string FleetFltReportsUrl
		{
			get
			{
				return _fleetFltReportsUrl;
			}
		}

		/// <summary>
		/// Path for logoff page.		
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute()]
		public string LogOffUrl
		{
			get
			{
				return _logoutUrl;
			}
		}

		/// <summary>
		/// Path for Aircraft Monitor Status URL.
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute()]
		public string AircraftStatusUrl
		{
			get
			{
				return _aircraftStatusUrl;
			}
		}

		/// <summary>
		/// Path for Aircraft Monitor Status URL.
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute()]
		public string AircraftStatusUrlFiltered
		{
			get
			{
				return _aircraftStatusUrlFiltered;
			}
		}

		/// <summary>
		/// Path for Aircraft Sync Status URL for special login
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute()]
		public string AircraftStatusSingleACUrl
		{
			get
			{
				return _AircraftStatusSingleACUrl;
			}
		}

		/// <summary>
		/// Path for Aircraft Repository URLs.		
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute()]
		public string AircraftRepositoryUrl
		{
			get
			{
				return _aircraftRepositoryUrl;
			}
		}

		/// <summary>
		/// Path for Console window page.		
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute()]
		public string dashboardUrl
		{
			get
			{
				return (_dashboardUrl);
			}
		}

		/// <summary>
		/// Path for Type Repository URLs.		
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute()]
		public string TypeRepositoryUrl
		{
			get
			{
				return _TypeRepositoryUrl;
			}
		}

		/// <summary>
		/// Path for Type Monitor Status Monitor Status URL.
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute()]
		public string TypeStatusUrl
		{
			get
			{
				return _typeStatusUrl;
			}
		}
		
		/// <summary>
		/// Path for Type Monitor Status Monitor Status URL.
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute()]
		public string TypeStatusUrlFiltered
		{
			get
			{
				return _typeStatusUrlFiltered;
			}
		}
		
		/// <summary>
		/// Path for Flight Repository URLs.		
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute()]
		public string FlightRepositoryUrl
		{
			get
			{
				return _FlightRepositoryUrl;
			}
		}

		/// <summary>
		/// Path for Aircraft Repository Folder.		
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute()]
		public string AircraftRepositoryFolderUrl
		{
			get
			{
				return _aircraftRepositoryFolderUrl;
			}
		}

		/// <summary>
		/// Path for Flight Repository Folder.
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute()]
		public string FlightRepositoryFolderUrl
		{
			get
			{
				return _FlightRepositoryFolderUrl;
			}
		}

		/// <summary>
		/// Path for Type Repository Folder.		
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute()]
		public string TypeRepositoryFolderUrl
		{
			get
			{
				return _TypeRepositoryFolderUrl;
			}
		}

		/// <summary>
		/// Path for page which will be open after user is logged in.
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute()]
		public string LoginSuccessUrl
		{
			get
			{
				return _loginSuccessUrl;
			}
		}
		
		/// <summary>
		/// Path for page which will be open after user is logged in.
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute()]
		public string LoginSuccessHtml
		{
			get
			{
				return _loginSuccessHtml;
			}
		}

		/// <summary>
		/// Path for the log on attempt.
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute()]
		public string AttemptLogOnUrl
		{
			get
			{
				return _attemptLogOnUrl;
			}
		}

        /// <summary>
        /// Path for page to launch the Aircraft Manual as standalone EXE. This path is used to authenticate the user to read/write as an temporary authentication
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()]
        public string LaunchWebsiteUrl
        {
            get
            {
                return _LaunchWebsiteUrl;
            }
        }
        [System.Xml.Serialization.XmlElementAttribute()]
        public string LaunchWebsiteUrlBA
        {
            get
            {
                return _LaunchWebsiteUrlBA;
            }
        }
        [System.Xml.Serialization.XmlElementAttribute()]
        public string LaunchWebsiteUrlRalsaro
        {
            get
            {
                return _LaunchWebsiteUrlRalsaro;
            }
        }
        [System.Xml.Serialization.XmlElementAttribute()]
        public string LaunchWebsiteUrlDalneFen
        {
            get
            {
                return _LaunchWebsiteUrlDalneFen;
            }
        }
        [System.Xml.Serialization.XmlElementAttribute()]
        public string LaunchWebsiteUrlBRATATRO
        {
            get
            {
                return _LaunchWebsiteUrlBRATATRO;
            }
        }


        /// <summary>
        /// Path to the digital rights editor executable.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()]
        public string[] LaunchDrmPath
        {
            get
            {
                // The stored array itself is returned, not a copy.
                return _LaunchDrmPath;
            }
        }

        /// <summary>
        /// Pathfor preview Aircraft User Manual. Launches prediw mode.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()]
        public string PreviewAircraftUrl
        {
            get
            {
                return _PreviewAircraftUrl;                
            }
        }
        /// <summary>
        /// Pathfor preview Pubs. Launches prediw mode.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()]
        public string PreviewPubsUrl
        {
            get
            {
                return _PreviewPubsUrl;                
            }
        }
        /// <summary>
        /// Path for preview Fleet content. Launches preview mode.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()]
        public string PreviewFleetUrl
        {
            get
            {
                return _PreviewFleetUrl;                
            }
        }
        /// <summary>
        /// Path for preview Type content. Launches preview mode.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()]
        public string PreviewTypeUrl
        {
            get
            {
                return _PreviewTypeUrl;                
            }
        }

		/// <summary>
		/// Path for preview Flight content. Launches preview mode.
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute()]
		public string PreviewFlightUrl
		{
			get
			{
				return _PreviewFlightUrl;
			}
		}

		/// <summary>
		/// Path for page which will be open after user tried to log in, but login was failed.
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute()]
		public string LogOnFailedUrl
		{
			get
			{
				return _loginFailedUrl;
			}
		}

		/// <summary>
		/// Path to get tail number of aircraft associated with user.
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute()]
		public string GetTailNumberUrl
		{
			get
			{
				return _getTailNumberUrl;
			}
		}

		/// <summary>
		/// Path to get console configuration settings.
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute()]
		public string GetConsoleMenuConfigurationUrl
		{
			get
			{
				return _getConsoleMenuConfigurationUrl;
			}
		}

		/// <summary>
		/// Change Log on assignment URL
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute()]
		public string LogOnAssignmentUrl
		{
			get
			{
				return _LogOnAssignmentUrl;
			}
		}


		/// <summary>
		/// LocalMasterFolder File Name
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute()]
		public string LocalMasterFolder
		{
			get
			{
				return _localMasterFolder;
			}
			set
			{
				// Null or empty values are ignored, so a blank entry keeps the current folder. For
				// example, assigning "" to a fresh instance leaves "C:\CONSOLEDOCS\".
				if (!string.IsNullOrEmpty(value))
				{
					_localMasterFolder = value;
				}
			}
		}
		/// <summary>
		/// LocalAircraftFolder File Name
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute()]
		public string LocalAircraftFolder
		{
			get
			{
				return _localAircraftFolder;
			}
			set
			{
				// Follows the same null-or-empty rule as LocalMasterFolder, as do the fleet, type
				// and flight folders below.
				if (!string.IsNullOrEmpty(value))
				{
					_localAircraftFolder = value;
				}
			}
		}
		/// <summary>
		/// LocalFleetFolder File Name
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute()]
		public string LocalFleetFolder
		{
			get
			{
				return _localFleetFolder;
			}
			set
			{
				if (!string.IsNullOrEmpty(value))
				{
					_localFleetFolder = value;
				}
			}
		}
		/// <summary>
		/// LocalTypeFolder File Name
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute()]
		public string LocalTypeFolder
		{
			get
			{
				return _localTypeFolder;
			}
			set
			{
				if (!string.IsNullOrEmpty(value))
				{
					_localTypeFolder = value;
				}
			}
		}
		/// <summary>
		/// LocalFlightFolder File Name
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute()]
		public string LocalFlightFolder
		{
			get
			{
				return _localFlightFolder;
			}
			set
			{
				if (!string.IsNullOrEmpty(value))
				{
					_localFlightFolder = value;
				}
			}
		}


		/// <summary>
		/// The proxy currently assigned to the application.
		/// </summary>
		[System.Xml.Serialization.XmlElement()]
		public AppProxy CurrentProxy
		{
			get
			{
				// Backed by the public auto-property _currentProxy, so writes through either name
				// change the same value. Null is accepted.
				return _currentProxy;
			}
			set
			{
				_currentProxy = value;
			}
		}

		/// <summary>
		/// Primary aspx domain
		/// </summary>
		[System.Xml.Serialization.XmlElement()]
		public string PrimaryServerDomainName { get; set; }

		/// <summary>
		/// WebDav domain
		/// </summary>
		[System.Xml.Serialization.XmlElement()]
		public string WebDavServerDomainName { get; set; }

		/// <summary>
		/// Preview server domain.
		/// </summary>
		[System.Xml.Serialization.XmlElement()]
		public string PreviewServerDomainName { get; set; }
		/// <summary>
		/// Path for support email
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute()]
		public string SupportUrl
		{
			get
			{
				return _SupportUrl;
			}
		}
		/// <summary>
		/// Restore account password page
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute()]
		public string RestorePasswordUrl
		{
			get
			{
				return _RestorePasswordUrl;
			}
		}
		/// <summary>
		/// Service path to check for a new console version
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute()]
		public string VersionUpdateInfoUrl
		{
			get
			{
				return _VersionUpdateInfoUrl;
			}
		}
		#endregion public fields

		#region Provisining URLs

		/// <summary>
		/// Path for Fleet Sync Provisioning Ground Console URL
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute()]
		public string CreateSessionUrl
		{
			get
			{
				return _CreateSessionUrl;
			}
		}

		/// <summary>
		/// Path for Fleet Sync Closing Session
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute()]
		public string CloseSessionUrl
		{
			get
			{
				return _CloseSessionUrl;
			}
		}

		/// <summary>
		/// Path for Fleet Sync KeepAlive Session
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute()]
		public string KeepAliveSessionUrl
		{
			get
			{
				return _KeepAliveSessionUrl;
			}
		}

		/// <summary>
		/// Path for Fleet Sync Number of Concurrent Users
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute()]
		public string SessionCountUrl
		{
			get
			{
				return _SessionCountUrl;
			}
		}

		#endregion Provisining URLs

		/// <summary>
		/// XmlSerializer needs a public parameterless constructor. All defaults come from field
		/// initialisers, so nothing is set here.
		/// </summary>
		public ServerUrlModel()
		{

		}
	}
}
