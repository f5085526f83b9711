using System;
namespace VelbeRio.Model
{
    /// <summary>
    /// Class defines application proxy settings.
    /// </summary>
    public class AppProxy
    {
        /// <summary>
        /// Proxy type property.
        /// </summary>
        public ProxyType ProxyType { get; set; }
        /// <summary>
        /// Server name property. Protocol + address
        /// </summary>
        public  string Server { get; set; }
        /// <summary>
        /// Server port property.
        /// </summary>
        public string Port { get; set; }
        /// <summary>
        /// User name property.
        /// </summary>
        public string Login { get; set; }
        /// <summary>
        /// Passord property.
        /// </summary>
        public string Password { get; set; }
        /// <summary>
        /// UseProxy flag indicate  whether to use proxy if it configuted.
        /// </summary>
        public bool UseProxy { get; set; }

        /// <summary>
        /// Server ULR property.
        /// </summary>
        public string ServerUrl
        {
            get
            {
                // An address needs both parts; if either the server or the port is empty the
                // result is an empty string, never a lone server or ":port".
                if (!String.IsNullOrEmpty(Server) && !String.IsNullOrEmpty(Port))
                    return $"{Server}:{Port}";
                return "";
            }
        }

        public AppProxy(ProxyType proxyType = ProxyType.None, string server = "", string port = "", string login = "", string password = "")
        {
            this.ProxyType = proxyType;
            // UseProxy always starts false whatever arguments are passed, so a proxy stays off
            // until it is switched on.
            this.UseProxy = false;
            this.Server = server;
            this.Port = port;
            this.Login = login;
            this.Password = password;
        }

        public override string ToString()
        {
            // The server address is left out for ProxyType.None, and a prefix shows when the user
            // has disabled the proxy.
            return $"{(!UseProxy ? "PROXY DISABLED BY USER! " : "")}{this.ProxyType} - {(this.ProxyType == ProxyType.None ? "" : this.ServerUrl)}";
        }
    }
}
