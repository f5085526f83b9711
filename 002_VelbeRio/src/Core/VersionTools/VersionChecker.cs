/*
 * Asks the service at VersionUpdateInfoUrl for the latest version and download URL of a code ID,
 * sending it as a code_id field.
 */
namespace VelbeRio.Core.VersionTools
{
    public class VersionUpdateInfo
    {
        public string CodeID { get; set; }
        public string LatestVersion { get; set; }
        public string DownloadUrl { get; set; }
    }

    public static class VersionChecker
    {
        /// <summary>
        /// Must be set before GetCurrentVersion is called.
        /// </summary>
        public static string VersionUpdateInfoUrl { set; get; }

        public static VersionUpdateInfo GetCurrentVersion(string codeID)
        {
            var value = new { code_id = codeID };
            var result = UrlContentHelper.GetJsonUrlContent<VersionUpdateInfo>(VersionUpdateInfoUrl, value);

            return result;
        }
    }
}
