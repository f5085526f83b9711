using System;

namespace VelbeRio.Model
{
	/// <summary>
	/// Class for wrapping of ServerUrlModel model class.
	/// Provide full URL in accessing properties
	/// </summary>
	public class ServerModelWrapper
	{
		/// <summary>
		/// Held by reference. The setters below write into this instance, so the caller's model
		/// sees every change.
		/// </summary>
		private ServerUrlModel _model;

		/// <summary>
		/// The default primary server domain name.
		/// </summary>
		public const string DefaultPrimaryServerDomainName = "aspx.docsportal.example";
		/// <summary>
		/// Alternate primary server domain name.
		/// </summary>
		public const string AlternatePrimaryServerDomainName = "aspx2.docsportal.example";
		/// <summary>
		/// The default WebDav server domain name.
		/// </summary>
		public const string DefaultWebDavServerDomainName = "webdav.docsportal.example";
		/// <summary>
		/// Alternate WebDav server domain name.
		/// </summary>
		public const string AlternateWebDavServerDomainName = "webdav2.docsportal.example";
		/// <summary>
		/// Default preview mode server domain name.
		/// </summary>
		public const string DefaultPreviewServerDomainName = "www.docsportal.example";
		/// <summary>
		/// Alternate preview mode server domain name.
		/// </summary>
		public const string AlternatePreviewServerDomainName = "www2.docsportal.example";

		public ServerModelWrapper(ServerUrlModel model)
		{
			// Every property dereferences _model, so a null model is rejected here rather than at
			// first use.
			if (model == null)
			{
				throw new ArgumentException();
			}
			_model = model;
		}

		#region Server URLs

		/// <summary>
		/// Fleet update url 
		/// </summary>
		public string StageFleetUpdateUrl
		{
			get
			{
				// ServerUrlASPX is rebuilt from PrimaryServerDomainName on every read, so every
				// property built on it follows a domain change at once.
				return BuildFullPath(_model.ServerUrlASPX, _model.StageFleetUpdateUrl);
			}
		}

		/// <summary>
		/// Aircraft type update url 
		/// </summary>
		public string StageTypeUpdateUrl
		{
			get
			{
				return BuildFullPath(_model.ServerUrlASPX, _model.StageTypeUpdateUrl);
			}
		}

		/// <summary>
		/// Flight update url 
		/// </summary>
		public string StageFlightUpdateUrl
		{
			get
			{
				return BuildFullPath(_model.ServerUrlASPX, _model.StageFlightUpdateUrl);
			}
		}

		/// <summary>
		/// Aircraft update url 
		/// </summary>
		public string StageAircraftUpdateUrl
		{
			get
			{
				return BuildFullPath(_model.ServerUrlASPX, _model.StageAircraftUpdateUrl);
			}
		}

		/// <summary>
		/// Publications update url 
		/// </summary>
		public string StagePubsUpdateUrl
		{
			get
			{
				return BuildFullPath(_model.ServerUrlASPX, _model.StagePubsUpdateUrl);
			}
		}

        /// <summary>
        /// URL for Configuraton page in Menu
        /// </summary>
        public string ConfigurationMenuUrl
        {
            get
            {
                return BuildFullPath(_model.ServerUrlASPX, _model.ConfigurationMenuUrl);
            }
        }

        /// <summary>
        /// Fleet monitor status url
        /// </summary>
        public string FleetStatusUrl
		{
			get
			{
				return BuildFullPath(_model.ServerUrlASPX, _model.FleetStatusUrl);
			}
		}

		/// <summary>
		/// Fleet monitor status url
		/// </summary>
		public string FleetStatusUrlFiltered
		{
			get
			{
				return BuildFullPath(_model.ServerUrlASPX, _model.FleetStatusUrlFiltered);
			}
		}

		/// <summary>
		/// Type monitor status url
		/// </summary>
		public string TypeStatusUrl
		{
			get
			{
				return BuildFullPath(_model.ServerUrlASPX, _model.TypeStatusUrl);
			}
		}

		/// <summary>
		/// Type monitor status url
		/// </summary>
		public string TypeStatusUrlFiltered
		{
			get
			{
				return BuildFullPath(_model.ServerUrlASPX, _model.TypeStatusUrlFiltered);
			}
		}

		/// <summary>
		/// Pubs monitor status url
		/// </summary>
		public string PubsStatusUrl
		{
			get
			{
				return BuildFullPath(_model.ServerUrlASPX, _model.PubsStatusUrl);
			}
		}

		/// <summary>
		/// FleetRepository folder url
		/// </summary>
		public string FleetRepositoryFolderUrl
		{
			get
			{
                string server = WebDavServerDomainName == DefaultWebDavServerDomainName ? _model.ServerMFBUrl : WebDavServerDomainName;
				return BuildFullPath(server, _model.FleetRepositoryFolderUrl);
			}
		}

		/// <summary>
		/// Fleet Flight Reports folder url
		/// </summary>
		public string FleetFltReportsFolderUrl
		{
			get
			{
				// Unlike the repository folder URLs, this one always uses ServerMFBUrl and ignores
				// the configured WebDav domain.
				return BuildFullPath(_model.ServerMFBUrl, _model.FleetFltReportsFolderUrl);
			}
		}

		/// <summary>
		/// FleetRepository url
		/// </summary>
		public string FleetRepositoryUrl
		{
			get
			{
                return BuildFullPath(_model.ServerUrlASPX, _model.FleetRepositoryUrl);
			}
		}

		/// <summary>
		/// Fleet Flight Reports url
		/// </summary>
		public string FleetFltReportsUrl
		{
			get
			{
				// ServerUrl is a fixed host held by the model, so this page and the other
				// ServerUrl-based ones do not follow PrimaryServerDomainName.
				return BuildFullPath(_model.ServerUrl, _model.FleetFltReportsUrl);
			}
		}

		/// <summary>
		/// LogOff  url
		/// </summary>
		public string LogOffUrl
		{
			get
			{
				return BuildFullPath(_model.ServerUrl, _model.LogOffUrl);
			}
		}

		/// <summary>
		/// dashobard url
		/// </summary>
		public string DashboardUrl
		{
			get
			{
                return BuildFullPath(_model.ServerUrlASPX, _model.dashboardUrl);
            }
		}

		/// <summary>
		/// Aircraft status url
		/// </summary>
		public string AircraftStatusUrl
		{
			get
			{
                return BuildFullPath(_model.ServerUrlASPX, _model.AircraftStatusUrl);
			}
		}
		/// <summary>
		/// Aircraft status url
		/// </summary>
		public string AircraftStatusUrlFiltered
		{
			get
			{
                return BuildFullPath(_model.ServerUrlASPX, _model.AircraftStatusUrlFiltered);
			}
		}
		/// <summary>
		/// Aircraft status url for special login where only one aircraft is available
		/// </summary>
		public string AircraftStatusSingleACUrl
		{
			get
			{
				return BuildFullPath(_model.ServerUrl, _model.AircraftStatusSingleACUrl);
			}
		}

		/// <summary>
		/// Aircraft repository url
		/// </summary>
		public string AircraftRepositoryUrl
		{
			get
			{
                return BuildFullPath(_model.ServerUrlASPX, _model.AircraftRepositoryUrl);
			}
		}

		/// <summary>
		/// Type repository url
		/// </summary>
		public string TypeRepositoryUrl
		{
			get
			{
                return BuildFullPath(_model.ServerUrlASPX, _model.TypeRepositoryUrl);
			}
		}

		/// <summary>
		/// Type repository folder url
		/// </summary>
		public string TypeRepositoryFolderUrl
		{
			get
			{
                // Uses the same server choice as FleetRepositoryFolderUrl, so all repository
                // folders resolve to one host.
                string server = WebDavServerDomainName == DefaultWebDavServerDomainName ? _model.ServerMFBUrl : WebDavServerDomainName;
                return BuildFullPath(server, _model.TypeRepositoryFolderUrl);
			}
		}

		/// <summary>
		/// Flight repository url
		/// </summary>
		public string FlightRepositoryUrl
		{
			get
			{
                return BuildFullPath(_model.ServerUrlASPX, _model.FlightRepositoryUrl);
			}
		}

		/// <summary>
		/// Aircraft repository folder url
		/// </summary>
		public string AircraftRepositoryFolderUrl
		{
			get
			{
                string server = WebDavServerDomainName == DefaultWebDavServerDomainName ? _model.ServerMFBUrl : WebDavServerDomainName;
				return BuildFullPath(server, _model.AircraftRepositoryFolderUrl);
			}
		}

		/// <summary>
		/// Flight repository folder url
		/// </summary>
		public string FlightRepositoryFolderUrl
		{
			get
			{
                string server = WebDavServerDomainName == DefaultWebDavServerDomainName ? _model.ServerMFBUrl : WebDavServerDomainName;
                return BuildFullPath(server, _model.FlightRepositoryFolderUrl);
			}
		}

		/// <summary>
		/// Login successful url.
		/// </summary>
		public string LoginSuccessUrl
		{
			get
			{
                return BuildFullPath(_model.ServerUrl, _model.LoginSuccessUrl);
			}
		}

		/// <summary>
		/// Login successful url.
		/// </summary>
		public string LoginSuccessHtml
		{
			get
			{
                return BuildFullPath(_model.ServerUrl, _model.LoginSuccessHtml);
			}
		}

		/// <summary>
		/// Attempt Log on url.
		/// </summary>
		public string AttemptLogOnUrl
		{
			get
			{
                return BuildFullPath(_model.ServerUrlASPX, _model.AttemptLogOnUrl);
			}
		}
		
        public string WebConsoleUrl
        {
            get
            {
                // Returned as stored, with no scheme or slash handling.
                return _model.ConsoleUrl;
            }
        }

        public string WebsiteAuthenticate
        {
            get
            {
                // Fixed path that is not read from the model.
                return BuildFullPath(_model.ConsoleUrl, "Account/DesktopAuthenticate");
            }
        }

        public string LaunchWebsiteAuthenticatedUrl
        {
            get
            {
                // Template with three placeholders that the caller fills: {0} user name, {1}
                // session id, {2} session key.
                return BuildFullPath(_model.ConsoleUrl, "Account/DesktopLogin?username={0}&sessionId={1}&sessionKey={2}");
            }
        }

        /// <summary>
        /// Login to launch the Aircraft Manual as standalone EXE. This URL is used to set user authentication as temporary authentication
        /// </summary>
        public string LaunchWebsiteUrl
        {
            get
            {
                return BuildFullPath(_model.ConsoleUrl, _model.LaunchWebsiteUrl);
            }
        }
        public string LaunchWebsiteUrlBA
        {
            get
            {
                return BuildFullPath(_model.ConsoleUrl, _model.LaunchWebsiteUrlBA);
            }
        }
        public string LaunchWebsiteUrlRalsaro
        {
            get
            {
                return BuildFullPath(_model.ConsoleUrl, _model.LaunchWebsiteUrlRalsaro);
            }
        }
        public string LaunchWebsiteUrlDalneFen
        {
            get
            {
                return BuildFullPath(_model.ConsoleUrl, _model.LaunchWebsiteUrlDalneFen);
            }
        }
        public string LaunchWebsiteUrlBRATATRO
        {
            get
            {
                return BuildFullPath(_model.ConsoleUrl, _model.LaunchWebsiteUrlBRATATRO);
            }
        }


        /// <summary>
        /// Path to the digital rights editor executable.
        /// </summary>
        public string[] LaunchDrmPath
        {
            get
            {
                // Returns the model's own array, so changing an element changes the model.
                return _model.LaunchDrmPath;
            }
        }
        /// <summary>
        /// Login failed url.
        /// </summary>
        public string LogOnFailedUrl
		{
			get
			{
                return BuildFullPath(_model.ServerUrl, _model.LogOnFailedUrl);
			}
		}

		/// <summary>
		/// Get aircraft tail number url.
		/// </summary>
		public string GetTailNumberUrl
		{
			get
			{
                return BuildFullPath(_model.ServerUrlASPX, _model.GetTailNumberUrl);
			}
		}

		/// <summary>
		/// Get console menu configuration url.
		/// </summary>
		public string GetConsoleMenuConfigurationUrl
		{
			get
			{
                return BuildFullPath(_model.ServerUrlASPX, _model.GetConsoleMenuConfigurationUrl);
			}
		}
		/// <summary>
		/// Change Log on assignment URL
		/// </summary>
		public string LogOnAssignmentUrl
		{
			get
			{
                return BuildFullPath(_model.ServerUrl, _model.LogOnAssignmentUrl);
			}
		}

		/// <summary>
		/// Local Aircraft folder
		/// </summary>
		public string LocalAircraftFolder
		{
			get
			{
				return _model.LocalAircraftFolder;
			}
			// The model ignores null or empty values, so such an assignment keeps the previous
			// folder.
			set
			{
				_model.LocalAircraftFolder = value;
			}
		}
		/// <summary>
		/// Local Master folder
		/// </summary>
		public string LocalMasterFolder
		{
			get
			{
				return _model.LocalMasterFolder;
			}
			set
			{
				_model.LocalMasterFolder = value;
			}
		}
		/// <summary>
		/// Local Fleet folder
		/// </summary>
		public string LocalFleetFolder
		{
			get
			{
				return _model.LocalFleetFolder;
			}
			set
			{
				_model.LocalFleetFolder = value;
			}
		}
		/// <summary>
		/// Local Type folder
		/// </summary>
		public string LocalTypeFolder
		{
			get
			{
				return _model.LocalTypeFolder;
			}
			set
			{
				_model.LocalTypeFolder = value;
			}
		}
		/// <summary>
		/// Local Flight folder
		/// </summary>
		public string LocalFlightFolder
		{
			get
			{
				return _model.LocalFlightFolder;
			}
			set
			{
				_model.LocalFlightFolder = value;
			}
		}


		/// <summary>
		/// The proxy currently assigned to the application.
		/// </summary>
		public AppProxy CurrentProxy
		{
			get
			{
				return _model.CurrentProxy;
			}
			set
			{
				// Stored as given; null is accepted.
				_model.CurrentProxy = value;
			}
		}

		/// <summary>
		/// Primary server domain.
		/// </summary>
		public string PrimaryServerDomainName
		{
			get
			{
				return _model.PrimaryServerDomainName;
			}
			set
			{
				_model.PrimaryServerDomainName = value;
			}
		}

		/// <summary>
		/// WebDav server domain.
		/// </summary>
		public string WebDavServerDomainName
		{
			get
			{
				return _model.WebDavServerDomainName;
			}
			// Setting this back to DefaultWebDavServerDomainName routes the repository folder URLs
			// to ServerMFBUrl again.
			set
			{
				_model.WebDavServerDomainName = value;
			}
		}

		/// <summary>
		/// Preview mode server domains.
		/// </summary>
		public string PreviewServerDomainName
		{
			get
			{
				return _model.PreviewServerDomainName;
			}
			set
			{
				_model.PreviewServerDomainName = value;
			}
		}

		/// <summary>
		/// URL to start preview of aircraft User Manual.
		/// </summary>
		public string PreviewAircraftUrl
		{
			get
			{
                return BuildFullPath(_model.ServerUrlASPX, _model.PreviewAircraftUrl);
			}
		}
		/// <summary>
		/// URL to start preview of Pubs content.
		/// </summary>
		public string PreviewPubsUrl
		{
			get
			{
                return BuildFullPath(_model.ServerUrlASPX, _model.PreviewPubsUrl);
			}
		}
		/// <summary>
		/// URL to start preview of fleet content.
		/// </summary>
		public string PreviewFleetUrl
		{
			get
			{
                return BuildFullPath(_model.ServerUrlASPX, _model.PreviewFleetUrl);
			}
		}
		/// <summary>
		/// URL to start preview of aircraft type content.
		/// </summary>
		public string PreviewTypeUrl
		{
			get
			{
                return BuildFullPath(_model.ServerUrlASPX, _model.PreviewTypeUrl);
			}
		}

		/// <summary>
		/// URL to start preview of flight content.
		/// </summary>
		public string PreviewFlightUrl
		{
			get
			{
                return BuildFullPath(_model.ServerUrlASPX, _model.PreviewFlightUrl);
			}
		}

        /// <summary>
        /// URL to create session.
        /// </summary>
        public string CreateSessionUrl
		{
			get
			{
                return BuildFullPath(_model.ServerUrlASPX, _model.CreateSessionUrl);
			}
		}

		/// <summary>
		/// URL to close session.
		/// </summary>
		public string CloseSessionUrl
		{
			get
			{
                return BuildFullPath(_model.ServerUrlASPX, _model.CloseSessionUrl);
			}
		}
		/// <summary>
		/// URL to keep session alive.
		/// </summary>
		public string KeepAliveSessionUrl
		{
			get
			{
                return BuildFullPath(_model.ServerUrlASPX, _model.KeepAliveSessionUrl);
			}
		}

		/// <summary>
		/// URL to get info about fleet session.
		/// </summary>
		public string SessionCountUrl
		{
			get
			{
                return BuildFullPath(_model.ServerUrlASPX, _model.SessionCountUrl);
			}
		}

		/// <summary>
		/// URL to support email
		/// </summary>
		public string SupportUrl
		{
			get
			{
                return BuildFullPath( _model.ServerUrlASPX, _model.SupportUrl);
            }
		}

		/// <summary>
		/// Restore account password url.
		/// </summary>
		public string RestorePasswordUrl
		{
			get
			{
                return BuildFullPath(_model.ServerUrlASPX, _model.RestorePasswordUrl);
            }
        }

		/// <summary>
		/// Check for new version url
		/// </summary>
		public string VersionUpdateInfoUrl
		{
			get
			{
                return BuildFullPath(_model.ServerUrlASPX, _model.VersionUpdateInfoUrl);
            }
		}
		#endregion

		/// <summary>
		/// Joins a host and a relative path into one absolute URL. A null server returns the path
		/// untouched, and a null path returns the server untouched; neither case adds a scheme.
		/// Placeholders such as {0} pass through unchanged, so the results are still templates for
		/// string.Format.
		/// </summary>
		private string BuildFullPath(string server, string path)
		{
			if (server == null)
				return path;
			if (path == null)
				return server;

			// The scheme is added only when missing. Model hosts such as ServerUrl already carry
			// it, while bare domain names such as WebDavServerDomainName get it here.
			if (!server.StartsWith("https://"))
			{
				server = "https://" + server;
			}

			if (server.EndsWith("/") && path.StartsWith("/"))
				return server + path.Substring(1);
			// Exactly one side has a slash, so plain concatenation already gives a single
			// separator.
			if (server.EndsWith("/") || path.StartsWith("/"))
				return server + path;

			return server + "/" + path;
		}
	}
}
