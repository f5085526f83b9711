// Stand-in for the members of Microsoft.Identity.Client (MSAL) that Console's login dialog calls
// (002_VelbeRio/src/Dialogs/DlgLogin.cs). It is not the Microsoft sign-in service: the
// interactive sign-in asks for the account name in a small dialog and returns that account with
// tokens made here.
//
// Token format (AccessToken and IdToken alike): an unsigned JWT, "<header>.<payload>." with
//   header  = base64url({"alg":"none","typ":"JWT"})
//   payload = base64url(JSON object with
//             "preferred_username": the account name as typed (trimmed),
//             "tid":  the tenant: the part after '@' of the account name, lower case ("" without '@'),
//             "aud":  the client id given to PublicClientApplicationBuilder.Create,
//             "scp":  the requested scopes joined by ' ' (access token only),
//             "iat", "exp": issue and expiry time, Unix seconds (one hour apart))
// A server checks it by base64url-decoding the middle part and reading "preferred_username";
// no secret is involved. AuthenticationResult.TenantId is the same "tid".
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Microsoft.Identity.Client
{
    public interface IAccount
    {
        string Username { get; }
    }

    public interface IPublicClientApplication
    {
        Task<IEnumerable<IAccount>> GetAccountsAsync();
        AcquireTokenInteractiveParameterBuilder AcquireTokenInteractive(IEnumerable<string> scopes);
    }

    public enum Prompt
    {
        SelectAccount
    }

    public class MsalException : Exception
    {
        public string ErrorCode { get; }

        public MsalException(string errorCode, string message) : base(message)
        {
            ErrorCode = errorCode;
        }
    }

    public class AuthenticationResult
    {
        public IAccount Account { get; internal set; }
        public string TenantId { get; internal set; }
        public string AccessToken { get; internal set; }
        public string IdToken { get; internal set; }
    }

    public class PublicClientApplicationBuilder
    {
        private readonly string _clientId;

        private PublicClientApplicationBuilder(string clientId)
        {
            _clientId = clientId;
        }

        public static PublicClientApplicationBuilder Create(string clientId)
        {
            return new PublicClientApplicationBuilder(clientId);
        }

        public PublicClientApplicationBuilder WithAuthority(string authorityUri, bool validateAuthority)
        {
            return this;
        }

        public PublicClientApplicationBuilder WithRedirectUri(string redirectUri)
        {
            return this;
        }

        public IPublicClientApplication Build()
        {
            return new PublicClientApplication(_clientId);
        }
    }

    /// <summary>
    /// Keeps the accounts signed in through this instance, as MSAL's in-memory token cache does.
    /// </summary>
    internal class PublicClientApplication : IPublicClientApplication
    {
        internal readonly string ClientId;
        internal readonly List<IAccount> Accounts = new List<IAccount>();

        internal PublicClientApplication(string clientId)
        {
            ClientId = clientId;
        }

        public Task<IEnumerable<IAccount>> GetAccountsAsync()
        {
            return Task.FromResult<IEnumerable<IAccount>>(Accounts.ToList());
        }

        public AcquireTokenInteractiveParameterBuilder AcquireTokenInteractive(IEnumerable<string> scopes)
        {
            return new AcquireTokenInteractiveParameterBuilder(this, scopes);
        }
    }

    internal class Account : IAccount
    {
        public string Username { get; set; }
    }

    public class AcquireTokenInteractiveParameterBuilder
    {
        private readonly PublicClientApplication _app;
        private readonly string[] _scopes;
        private IAccount _account;

        internal AcquireTokenInteractiveParameterBuilder(PublicClientApplication app, IEnumerable<string> scopes)
        {
            _app = app;
            _scopes = scopes.ToArray();
        }

        public AcquireTokenInteractiveParameterBuilder WithUseEmbeddedWebView(bool useEmbeddedWebView)
        {
            return this;
        }

        public AcquireTokenInteractiveParameterBuilder WithAccount(IAccount account)
        {
            _account = account;
            return this;
        }

        // The account dialog is always shown, which is what SelectAccount asks for.
        public AcquireTokenInteractiveParameterBuilder WithPrompt(Prompt prompt)
        {
            return this;
        }

        /// <summary>
        /// Shows the account dialog on the calling (UI) thread; Cancel or a blank name throws
        /// MsalException "authentication_canceled" as MSAL does when the user closes its window.
        /// </summary>
        public Task<AuthenticationResult> ExecuteAsync()
        {
            string username = AskAccountName(_account?.Username ?? "");
            if (string.IsNullOrEmpty(username))
            {
                throw new MsalException("authentication_canceled", "User canceled authentication.");
            }

            var account = _app.Accounts.FirstOrDefault(a => string.Equals(a.Username, username, StringComparison.OrdinalIgnoreCase));
            if (account == null)
            {
                account = new Account { Username = username };
                _app.Accounts.Add(account);
            }

            int at = username.IndexOf('@');
            string tenantId = at < 0 ? "" : username.Substring(at + 1).ToLowerInvariant();
            return Task.FromResult(new AuthenticationResult
            {
                Account = account,
                TenantId = tenantId,
                AccessToken = MakeToken(username, tenantId, string.Join(" ", _scopes)),
                IdToken = MakeToken(username, tenantId, null)
            });
        }

        private string MakeToken(string username, string tenantId, string scopes)
        {
            long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            string payload = "{\"preferred_username\":" + Json(username) + ",\"tid\":" + Json(tenantId)
                + ",\"aud\":" + Json(_app.ClientId ?? "") + (scopes == null ? "" : ",\"scp\":" + Json(scopes))
                + ",\"iat\":" + now + ",\"exp\":" + (now + 3600) + "}";
            return Base64Url("{\"alg\":\"none\",\"typ\":\"JWT\"}") + "." + Base64Url(payload) + ".";
        }

        private static string Json(string value)
        {
            var sb = new StringBuilder("\"");
            foreach (char c in value)
            {
                if (c == '"' || c == '\\') sb.Append('\\').Append(c);
                else if (c < ' ') sb.AppendFormat("\\u{0:x4}", (int)c);
                else sb.Append(c);
            }
            return sb.Append('"').ToString();
        }

        private static string Base64Url(string text)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(text)).TrimEnd('=').Replace('+', '-').Replace('/', '_');
        }

        private static string AskAccountName(string suggested)
        {
            using (var form = new Form())
            {
                var label = new Label { Text = "Account (name@domain):", Location = new Point(12, 15), AutoSize = true };
                var edit = new TextBox { Text = suggested, Location = new Point(12, 38), Size = new Size(330, 24) };
                var ok = new Button { Text = "Sign in", DialogResult = DialogResult.OK, Location = new Point(186, 72), Size = new Size(75, 28) };
                var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(267, 72), Size = new Size(75, 28) };
                form.Text = "Sign in to your account";
                form.ClientSize = new Size(354, 112);
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.MaximizeBox = false;
                form.MinimizeBox = false;
                form.ShowInTaskbar = false;
                form.StartPosition = FormStartPosition.CenterScreen;
                form.TopMost = true;
                form.AcceptButton = ok;
                form.CancelButton = cancel;
                form.Controls.AddRange(new Control[] { label, edit, ok, cancel });
                return form.ShowDialog() == DialogResult.OK ? edit.Text.Trim() : null;
            }
        }
    }
}
