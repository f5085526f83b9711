/*
 * Wraps a URL string and converts implicitly to and from string. It tests a server model's WebDAV
 * domain against a fixed host name.
 */
namespace VelbeRio.Model
{
    public class WebDavUrl
    {
        private string Url { get; }

        public WebDavUrl(string url)
        {
            Url = url;
        }

        public bool IsStaticUrlEnabled(ServerModelWrapper serverModel)
        {
            return serverModel.WebDavServerDomainName != "webdav.docs.example";
        }

        public WebDavUrl ConvertToDynamicUrl(string dynamicUrl)
        {
            return Url.Replace("://www", $"://{dynamicUrl}");
        }

        public static implicit operator string(WebDavUrl webDavUrl)
        {
            return webDavUrl.Url;
        }

        public static implicit operator WebDavUrl(string url)
        {
            return new WebDavUrl(url);
        }

        public override string ToString()
        {
            return Url;
        }
    }
}
