using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace VelbeRio.Core
{
    /// <summary>
    /// HTTP calls of the console. A null proxy means a direct connection.
    /// </summary>
    public static class UrlContentHelper
    {
        public static WebClient GetWebClient(IWebProxy proxy)
        {
            return new WebClient { Proxy = proxy, Encoding = Encoding.UTF8 };
        }

        public static string GetUrlContent(string url, IWebProxy proxy)
        {
            using (WebClient wc = GetWebClient(proxy))
            {
                return wc.DownloadString(url);
            }
        }

        /// <summary>
        /// Posts the values as a form (application/x-www-form-urlencoded).
        /// </summary>
        public static string GetUrlContent(string url, NameValueCollection form, IWebProxy proxy)
        {
            using (WebClient wc = GetWebClient(proxy))
            {
                return Encoding.UTF8.GetString(wc.UploadValues(url, "POST", form));
            }
        }

        /// <summary>
        /// Posts the body as JSON to a script service method. Its reply is unwrapped from the
        /// service's "d" member when it has one.
        /// </summary>
        public static T GetJsonUrlContent<T>(string url, object body)
        {
            using (var wc = new WebClient { Encoding = Encoding.UTF8 })
            {
                wc.Headers[HttpRequestHeader.ContentType] = "application/json; charset=utf-8";
                JToken reply = JToken.Parse(wc.UploadString(url, JsonConvert.SerializeObject(body)));
                if (reply is JObject obj && obj["d"] != null)
                {
                    reply = obj["d"];
                }
                return reply.ToObject<T>();
            }
        }

        public static string GetTempFileName(string extension)
        {
            return Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + extension);
        }

        public static void DownloadFile(string url, string path)
        {
            using (var wc = new WebClient())
            {
                wc.DownloadFile(url, path);
            }
        }

        /// <summary>
        /// "a=1&amp;b=x%20y" gives a=1, b="x y" when decode url-decodes.
        /// </summary>
        public static NameValueCollection ToPostData(this string query, Func<string, string> decode)
        {
            var values = new NameValueCollection();
            foreach (string pair in query.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int eq = pair.IndexOf('=');
                if (eq < 0)
                    values.Add(pair, "");
                else
                    values.Add(pair.Substring(0, eq), decode(pair.Substring(eq + 1)));
            }
            return values;
        }
    }
}
