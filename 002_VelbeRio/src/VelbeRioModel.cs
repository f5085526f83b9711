/*
 * Holds the signed-in user's session, selection and menu state, and fetches the aircraft list and
 * the console menu configuration from the server. Both fetches fill a URL template from
 * ServerModel, split it at the question mark into an address and form values, and send them
 * through the current proxy. Failures that throw are logged and replaced with empty results rather
 * than passed to the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using System.Windows.Forms;

using VelbeRio.Core;
using VelbeRio.Core.MapDrive;
using VelbeRio.Model;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;



namespace VelbeRio
{
  public class VelbeRioModel
  {
    public string AircraftUrl;
    /// <summary>
    /// Each entry holds kuser, tail number, model and a rights string, in that order;
    /// UpdateAircraftTailNumbers replaces the whole list.
    /// </summary>
    public List<string[]> AircraftList = new List<string[]>();
    public string CompanyName;
    public string IsPubFleet;
    public bool bShowDualPane;
    public string FleetUrl;
    public string kUserDir;
    public string SessionKey = "";
    public bool SpecialLoginTable = false;
    public bool SpecialLoginTableFleetLibRights = false;
    public bool SpecialLoginTableTypeLibRights = false;
    public bool SingleAircraft = false;
    public string CodeID;
    public string WebdavUserName;
    public string WebdavPassword;
    public string WebdavDomain;
    public bool SpecialLoginTableIsFlightOpsReviewer;
    public bool CustomLoginDenyManageDocs;
    public bool CustomLoginDenyDistribute;
    public StartupViewEnum StartupView;
    public bool LogEnabled;
    public int SessionID;
    public string UserID;
    public string Password;
    public string TwoFactorCode;
    public string TwoFactorSecret;
    public bool IsExternalLogin;

    public ConsoleMenuConfig ConsoleMenuConfig;

    public string InstallerCodeID
    {
      get
      {
        // Fixed code sent, URL-encoded, with both server requests.
        return "CUSTOMER-FD";
      }
    }

    public string CurrentSelectedType;
    public string CurrentSelectedTailNumber;
    public string CurrentSelectedKUserDir;

    public List<MappedDrive> MappedDrives = new List<MappedDrive>();

    public bool SkipReindexOnPreview = false;

    #region Menu Modes

    public FleetOrAircraftToggle FleetAircraft = FleetOrAircraftToggle.Fleet;

    public bool EnableDashboard;
    public bool EnableRepository;
    public bool EnableStageUpdates;
    public bool EnableStatus;
    public bool EnableNotifications;
    public bool EnablePreview;

    public bool EnablePreviousButton;
    public bool EnableNextButton;
    public bool EnableHomeButton;

    public bool ShowAircraftList;
    public bool ShowTypeList;

    #endregion

    public enum FleetOrAircraftToggle
    {
      Fleet,
      Aircraft,
      Type,
      Flight
    }

    #region General User Information
    private ServerModelWrapper _ServerUrlmodel;
    public ServerModelWrapper ServerModel
    {
      get
      {
        return _ServerUrlmodel;
      }
      set
      {
        _ServerUrlmodel = value;
      }
    }

    #endregion



    public bool LogOnInProgress = true;

    public string LoggedInUserName = "";

    /// <summary>
    /// Clears the menu and navigation flags and the user name; EnableNotifications, EnablePreview
    /// and ShowTypeList are left as they are.
    /// </summary>
    private void Logout()
    {
      EnableDashboard = false;
      EnableRepository = false;
      EnableStageUpdates = false;
      EnableStatus = false;
      EnablePreviousButton = false;
      EnableHomeButton = false;
      EnableNextButton = false;
      ShowAircraftList = false;
      LoggedInUserName = "";
    }

    private void Login()
    {
      EnableDashboard = true;
      EnableRepository = true;
      EnableStageUpdates = true;
      // The aircraft list shows only in Aircraft mode; Fleet, Type and Flight leave it hidden.
      ShowAircraftList = (FleetAircraft == FleetOrAircraftToggle.Aircraft);
    }

    internal void UpdateAircraftTailNumbers(out string remotePageContent)
    {
      // Slots {0} to {3} take user ID, password, product version and installer code, each
      // URL-encoded, which also keeps any question mark inside them out of the split below.
      var postUrl = string.Format(ServerModel.GetTailNumberUrl + "&ContentType=json", HttpUtility.UrlEncode(UserID), HttpUtility.UrlEncode(Password), HttpUtility.UrlEncode(Application.ProductVersion), HttpUtility.UrlEncode(InstallerCodeID));
      // Logs the unfilled template, so the credentials filled in above do not reach the log.
      AppLogger.Debug("Calling url: " + ServerModel.GetTailNumberUrl);

      var tailNumbers = new List<string[]>();
      try
      {
        AppLogger.Info($"Updating aircraft tail number, proxy {ServerModel.CurrentProxy}");


        // For a filled template such as page.asp?u=a&p=b&ContentType=json, urlEx[0] is page.asp
        // and urlEx[1] carries the fields sent as form values; a template with no question mark
        // throws here and lands in the catch.
        var urlEx = postUrl.Split(new string[] { "?" }, StringSplitOptions.RemoveEmptyEntries);
        postUrl = urlEx[0];

        var formValues = urlEx[1].ToPostData(val => HttpUtility.UrlDecode(val));
        remotePageContent = UrlContentHelper.GetUrlContent(postUrl, formValues, ProxyHelper.BuildIProxy(ServerModel.CurrentProxy));

        tailNumbers = ParseResponse(remotePageContent);

      }
      catch (Exception ex)
      {
        AppLogger.Error(ex, "Update aircraft tail number error, remotePageContent set to empty");
        // On any failure tailNumbers is still the empty list, so AircraftList is cleared rather
        // than keeping the previous aircraft.
        remotePageContent = "";
      }
      System.Console.WriteLine(tailNumbers);
      AircraftList = tailNumbers;
    }

    internal void UpdateStartupViewForFleet()
    {
      // Slots {1} and {4} get empty strings; the others take kUserDir, installer code, product
      // version, SessionID and SessionKey.
      var postUrl = string.Format(ServerModel.GetConsoleMenuConfigurationUrl + "&ContentType=json", HttpUtility.UrlEncode(kUserDir), "", HttpUtility.UrlEncode(InstallerCodeID), HttpUtility.UrlEncode(Application.ProductVersion), "", SessionID, HttpUtility.UrlEncode(SessionKey));
      AppLogger.Debug("Calling url: " + ServerModel.GetConsoleMenuConfigurationUrl);

      try
      {
       
        AppLogger.Info($"Updating aircraft tail number, proxy {ServerModel.CurrentProxy}");


        var urlEx = postUrl.Split(new string[] { "?" }, StringSplitOptions.RemoveEmptyEntries);
        postUrl = urlEx[0];

        var formValues = urlEx[1].ToPostData(val => HttpUtility.UrlDecode(val));
        var jsonResponse = UrlContentHelper.GetUrlContent(postUrl, formValues, ProxyHelper.BuildIProxy(ServerModel.CurrentProxy));

        var menuConfig = JsonConvert.DeserializeObject<ConsoleMenuConfig>(jsonResponse);

        ConsoleMenuConfig = menuConfig;
      }
      catch (Exception ex)
      {
        AppLogger.Error(ex, "Update aircraft tail number error, remotePageContent set to empty");
        // An empty config has null MenuItems, so FindMenuToAutoOpen returns null and every
        // AutoOpen check is false.
        ConsoleMenuConfig = new ConsoleMenuConfig();
      }

    }

    /// <summary>
    /// Anything whose first non-blank character is not '&lt;' is treated as JSON, an empty response
    /// included.
    /// </summary>
    private bool IsJsonResponse(string response)
    {
      return !response.Trim().StartsWith("<");
    }

    private List<string[]> ParseResponse(string response)
    {
      if (IsJsonResponse(response))
        return ParseJsonResponse(response);
      else
        return ParseHtmlResponse(response);
    }

    /// <summary>
    /// Expects an array of objects with ACkuser, TailNum and ACModel. Entries with an empty kuser
    /// or tail are skipped, and rights are always ReadWrite. A missing key makes ToString throw,
    /// which the caller's catch turns into an empty list.
    /// </summary>
    private List<string[]> ParseJsonResponse(string response)
    {
      dynamic obj = JsonConvert.DeserializeObject(response);

      var tailNumbers = new List<string[]>();

      foreach (JToken json in obj)
      {
        if (!string.IsNullOrEmpty(json["ACkuser"].ToString()) && !string.IsNullOrEmpty(json["TailNum"].ToString()))
        {
          tailNumbers.Add(new[]
          {
                            json["ACkuser"].ToString(),
                            json["TailNum"].ToString(),
                            json["ACModel"].ToString(),
                            "ReadWrite"
                        });
        }
      }

      return tailNumbers;
    }

    private List<string[]> ParseHtmlResponse(string response)
    {
      var tailNumbers = new List<string[]>();

      foreach (var an in 
        Regex.Split(response.Replace("<html>", "").Replace("</html>", ""), "<br/>|<BR/>")
        .Where(s => s != string.Empty)
        )
      {
        // Split into at most four parts, so further bars stay in the last field: K1|N1|M|R|x gives
        // K1, N1, M and R|x.
        var aircraftInfo = an.Replace("\r\n", "").Split(new[] { "|" }, 4, StringSplitOptions.None);

        // Only lines with all four fields and a non-empty kuser and tail are kept; a three-field
        // line is dropped.
        if (aircraftInfo.Length == 4 && aircraftInfo.Length >= 2 && !(string.IsNullOrEmpty(aircraftInfo[0]) || string.IsNullOrEmpty(aircraftInfo[1])))
        {
          tailNumbers.Add(aircraftInfo);
        }
      }

      return tailNumbers;
    }
  }
}
