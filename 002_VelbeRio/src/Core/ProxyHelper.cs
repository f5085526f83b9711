using System;
using System.Net;
using VelbeRio.Model;

namespace VelbeRio.Core
{
    /// <summary>
    /// Application proxy from the console registry: UseProxy "N" gives none, "PACFILE" the system
    /// proxy, anything else the custom server in localProxyServer (with localProxyPort,
    /// localProxyLogin, localProxyPassword). UseProxyForLogin, the login dialog's choice, switches
    /// it on or off.
    /// </summary>
    public static class ProxyHelper
    {
        public static AppProxy LoadFromReg()
        {
            var registry = new ConsoleRegistry();
            string useProxy = registry.TryGetValue<string>("UseProxy");
            string server = registry.TryGetValue<string>("localProxyServer");

            ProxyType proxyType = useProxy == "N" ? ProxyType.None
                : useProxy == "PACFILE" ? ProxyType.System
                : string.IsNullOrWhiteSpace(server) ? ProxyType.None
                : ProxyType.Custom;

            var proxy = new AppProxy(proxyType, server ?? "",
                registry.TryGetValue<string>("localProxyPort") ?? "",
                registry.TryGetValue<string>("localProxyLogin") ?? "",
                registry.TryGetValue<string>("localProxyPassword") ?? "");

            // Without a saved login choice the proxy is used whenever one is configured.
            string proxyForLogin = registry.TryGetValue<string>("UseProxyForLogin");
            proxy.UseProxy = string.IsNullOrEmpty(proxyForLogin) ? proxyType != ProxyType.None : proxyForLogin == "Y";
            return proxy;
        }

        /// <summary>
        /// Null means a direct connection.
        /// </summary>
        public static IWebProxy BuildIProxy(AppProxy appProxy)
        {
            if (appProxy == null || !appProxy.UseProxy || appProxy.ProxyType == ProxyType.None)
                return null;

            IWebProxy proxy = appProxy.ProxyType == ProxyType.System
                ? WebRequest.GetSystemWebProxy()
                : new WebProxy(appProxy.ServerUrl, true);

            proxy.Credentials = string.IsNullOrEmpty(appProxy.Login)
                ? CredentialCache.DefaultCredentials
                : new NetworkCredential(appProxy.Login, appProxy.Password);
            return proxy;
        }

        /// <summary>
        /// The proxy that the given url goes through: the custom server, the system proxy's choice
        /// for that url, or an empty one for a direct connection.
        /// </summary>
        public static AppProxy GetAppProxyInfo(AppProxy appProxy, string url)
        {
            var result = new AppProxy();
            if (appProxy == null || !appProxy.UseProxy || appProxy.ProxyType == ProxyType.None)
                return result;

            result.ProxyType = appProxy.ProxyType;
            result.UseProxy = true;
            result.Login = appProxy.Login;
            result.Password = appProxy.Password;

            if (appProxy.ProxyType == ProxyType.Custom)
            {
                result.Server = appProxy.Server;
                result.Port = appProxy.Port;
            }
            else
            {
                var target = new Uri(url);
                Uri proxyUri = WebRequest.GetSystemWebProxy().GetProxy(target);
                if (proxyUri != null && proxyUri != target)
                {
                    result.Server = proxyUri.GetLeftPart(UriPartial.Scheme) + proxyUri.Host;
                    result.Port = proxyUri.Port.ToString();
                }
            }
            return result;
        }

        /// <summary>
        /// Puts the proxy login for that url into the credential store, so the browser finds it.
        /// </summary>
        public static void SetProxyCredentials(AppProxy appProxy, string url)
        {
            AppProxy proxy = GetAppProxyInfo(appProxy, url);
            if (!string.IsNullOrEmpty(proxy.ServerUrl) && !string.IsNullOrEmpty(proxy.Login))
            {
                ExternalProcessHelper.SetWCMCredential(proxy.ServerUrl, proxy.Login, proxy.Password);
            }
        }
    }
}
