#!/usr/bin/env python3
"""Stand-in for the company document server that Console (002_VelbeRio) talks to: its login API,
tail list, menu configuration, session control, web pages, the session's WebDAV folder (plain GET
listing only), the web console's DesktopAuthenticate and the updater service.

Python 3 standard library only. HTTPS on localhost:PORT (certificate from setup.sh, certs/ beside
this file). Everything comes from data.json beside it; the log file records each request and the
decision taken. The same port also answers an HTTP CONNECT (proxy use): for a host named in the
data's "hosts" (".name": any sub-domain) it takes the tunnel itself and serves HTTPS inside it. That is how Console's
hard-coded https://www.docsportal.example and https://console.docsportal.example reach this server
(run Console with http_proxy=http://localhost:PORT no_proxy=localhost), and it lets the login
dialog's proxy box be tried against it.

Microsoft sign-in: stubs/Msal returns an unsigned JWT "<header>.<payload>." whose base64url payload
holds "preferred_username" (the account name) and "exp" (Unix seconds). A login with
isExternalLogin=y for an account whose data kind is "external" passes when the token's
preferred_username is that account and it has not expired. An optional "proxy": {"user", "password"} in
the data makes CONNECT ask for those proxy credentials.

Start:  python3 stubs/docsportal/server.py [PORT] [--data F] [--log F] [--idle SECONDS]
Stop:   kill the process (SIGTERM/SIGINT).
"""
import argparse, base64, hashlib, hmac, html, io, json, os, re, secrets, shutil, socket, ssl
import struct, threading, time, zipfile
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, quote, unquote, urlsplit

HERE = os.path.dirname(os.path.abspath(__file__))
LOCK = threading.Lock()
SESSIONS = {}      # id -> {"key", "fleet", "last", "closed"}
TOKENS = {}        # user token (issued to external / linked-account logins) -> user id
WEB_KEYS = {}      # web console key (DesktopAuthenticate) -> (user id, session id)
ERR_BAD_PASSWORD, ERR_USER_NOT_FOUND, ERR_NO_ASSIGNMENTS = 1, 2, 3

PAGES = {  # path -> title; the page states what was asked
    "/Dashboard/index.aspx": "Dashboard",
    "/LibraryManagement/Preview.aspx": "Preview",
    "/LibraryManagement/stage.aspx": "Approve and Release",
    "/MonitorStatus/MonitorStatusMenu.aspx": "Monitor Status menu",
    "/MonitorStatus/MonitorStatus.aspx": "Monitor Status",
    "/MonitorStatus/SubscriptionsStatus.aspx": "Subscriptions Status",
    "/ExtraFeatures/ConfigurationMenu.aspx": "Extra Features",
    "/Common/ContactUs.aspx": "Contact Us",
    "/ExtraFeatures/ChangePwd/ForgotPassword.aspx": "Forgot Password",
    "/Common/User/LoginSuccessful.asp": "Login Successful",
    "/Common/Filesync/genStatusZENSAREXSyncConsoleSingleAC.asp": "Aircraft Sync Status",
}


def totp(secret, t):
    key = base64.b32decode(secret.upper().replace(" ", "") + "=" * (-len(secret.replace(" ", "")) % 8))
    digest = hmac.new(key, struct.pack(">Q", int(t) // 30), hashlib.sha1).digest()
    off = digest[-1] & 15
    return "%06d" % ((struct.unpack(">I", digest[off:off + 4])[0] & 0x7FFFFFFF) % 1000000)


def totp_ok(secret, code):
    now = time.time()
    try:
        return any(hmac.compare_digest(totp(secret, now + d * 30), code) for d in (-1, 0, 1))
    except (ValueError, TypeError):
        return False


class Portal:
    def __init__(self, args):
        with open(args.data, encoding="utf-8") as f:
            self.data = json.load(f)
        self.users, self.fleets = self.data["users"], self.data["fleets"]
        self.idle = args.idle if args.idle is not None else self.data.get("session_idle_seconds", 600)
        self.var = args.var
        self.dav = os.path.join(self.var, "dav")
        os.makedirs(self.dav, exist_ok=True)
        self.log_path = args.log
        self.packages = {}  # code id -> zip/file path served by /Downloads/
        for code, up in self.data.get("updater", {}).items():
            src = os.path.join(HERE, up["package"])
            if os.path.isdir(src):
                out = os.path.join(self.var, "%s-%s.zip" % (code, up["LatestVersion"]))
                with zipfile.ZipFile(out, "w") as z:
                    for root, _, files in os.walk(src):
                        for n in files:
                            z.write(os.path.join(root, n), os.path.relpath(os.path.join(root, n), src))
                src = out
            self.packages[code] = src

    def log(self, line):
        with LOCK, open(self.log_path, "a", encoding="utf-8") as f:
            f.write("%s %s\n" % (time.strftime("%Y-%m-%d %H:%M:%S"), line))

    # ---- accounts ----
    def fleet_of(self, name):
        """Fleet id for a fleet, an account or an aircraft kuserdir."""
        if name in self.fleets:
            return name
        if name in self.users:
            return self.users[name].get("fleet")
        for fid, fl in self.fleets.items():
            if any(a["ACkuser"] == name for a in fl.get("aircraft", [])):
                return fid
        return None

    def password_ok(self, uid, pwd):
        u = self.users.get(uid)
        if u is None or not pwd:
            return False
        with LOCK:
            if TOKENS.get(pwd) == uid:
                return True
        return "password" in u and hmac.compare_digest(u["password"], pwd)

    def aircraft_of(self, uid):
        u = self.users[uid]
        fl = self.fleets.get(u.get("fleet"), {})
        acs = fl.get("aircraft", [])
        if u["kind"] == "aircraft":
            return [a for a in acs if a["ACkuser"] == uid]
        if u["kind"] == "login-table":
            return [a for a in acs if a["ACkuser"] in u.get("aircraft", [])]
        return acs

    def settings(self, uid, token=""):
        u = self.users[uid]
        fl = self.fleets[u["fleet"]]
        tf = u.get("totp_secret")
        table = u["kind"] == "login-table"
        return {
            "IsSuccessful": True, "UserID": uid, "UserToken": token,
            "CompanyName": "[Login Table]" if table else fl["company"], "CodeID": fl["code_id"],
            "IsPubFleet": u["kind"] == "publication",
            "FleetLibraryRights": u.get("fleet_library_rights", True),
            "TypeLibraryRights": u.get("type_library_rights", True),
            "IsLoginTable": table, "Fleet": u["fleet"] if table else "",
            "WebdavUserName": fl["webdav"]["user"], "WebdavPassword": fl["webdav"]["password"],
            "WebdavDomain": fl["webdav"].get("domain", ""),
            "IsFlightOpsReviewer": u.get("flight_ops_reviewer", False),
            "DenyManageDocs": u.get("deny_manage_docs", False),
            "DenyDistribute": u.get("deny_distribute", False),
            "SkipReindexOnPreview": fl.get("skip_reindex_on_preview", False),
            "Error": 0, "ErrorMessage": "",
            "IsTwoFactorEnabled": bool(tf), "IsTwoFactorSetupRequired": not tf,
            "IsTwoFactorEnabledForFleet": fl.get("two_factor", False),
        }

    @staticmethod
    def failure(error, message):
        return {"IsSuccessful": False, "Error": error, "ErrorMessage": message, "CodeID": ""}

    def msal_user(self, token):
        try:
            payload = token.split(".")[1]
            claims = json.loads(base64.urlsafe_b64decode(payload + "=" * (-len(payload) % 4)))
            if claims.get("exp", 0) < time.time():
                return None
            return claims.get("preferred_username")
        except (IndexError, ValueError):
            return None

    def login(self, f):
        """DesktopConsoleAuthenticate: returns (reply object or list, decision text)."""
        uid, pwd, external = f.get("u", ""), f.get("p", ""), f.get("isExternalLogin") == "y"
        u = self.users.get(uid)
        if not uid or u is None:
            return self.failure(ERR_USER_NOT_FOUND, "User not found."), "unknown user %r" % uid
        token = ""
        if external and u["kind"] == "external":
            who = self.msal_user(pwd)
            if who is None or who.lower() != uid.lower():
                return self.failure(ERR_BAD_PASSWORD, "Microsoft sign-in was not accepted."), \
                    "external %s: token rejected (token for %r)" % (uid, who)
            uid = u["account"]
        elif u["kind"] == "external":
            return self.failure(ERR_BAD_PASSWORD, "Please sign in with Microsoft."), "external %s without token" % uid
        elif not self.password_ok(uid, pwd):
            return self.failure(ERR_BAD_PASSWORD, "Wrong user name or password."), "bad password for %s" % uid
        if self.users[uid]["kind"] == "linked":
            items = [{"customLoginUserID": a, "customLoginPassword": self.users[a]["password"],
                      "fleetUserID": self.users[a]["fleet"],
                      "fleetCompanyName": self.fleets[self.users[a]["fleet"]]["company"]}
                     for a in self.users[uid]["accounts"]]
            if not items:
                return self.failure(ERR_NO_ASSIGNMENTS, "No accounts are linked to this login."), "linked %s: none" % uid
            return items, "linked %s: %d accounts" % (uid, len(items))
        if external:
            token = secrets.token_urlsafe(24)
            with LOCK:
                TOKENS[token] = uid
        reply = self.settings(uid, token)
        code, secret = f.get("2FACode"), f.get("2FASecret")
        if code is None:
            return reply, "login ok %s (%s%s)" % (uid, self.users[uid]["kind"], ", external" if external else "")
        if secret:
            if not totp_ok(secret, code):
                return self.failure(ERR_BAD_PASSWORD, "The code does not match the new key."), "2FA setup %s: wrong code" % uid
            with LOCK:
                self.users[uid]["totp_secret"] = secret
            return self.settings(uid, token), "2FA setup %s: secret stored" % uid
        stored = self.users[uid].get("totp_secret")
        if not stored or not totp_ok(stored, code):
            return self.failure(ERR_BAD_PASSWORD, "Wrong two-factor code."), "2FA %s: wrong code" % uid
        return reply, "2FA %s: code ok" % uid

    # ---- sessions ----
    def session(self, sid, key=None, touch=True):
        """The open, not expired session with this id (and key, if given), or None."""
        try:
            sid = int(sid)
        except (TypeError, ValueError):
            return None
        with LOCK:
            s = SESSIONS.get(sid)
            if s is None or s["closed"] or (key is not None and not hmac.compare_digest(s["key"], key)):
                return None
            if time.time() - s["last"] > self.idle:
                s["closed"] = "expired"
                return None
            if touch:
                s["last"] = time.time()
            return s

    def create_session(self, fleet):
        if self.fleet_of(fleet) is None:
            return "Failure<br>Unknown fleet", "create session: unknown fleet %r" % fleet
        with LOCK:
            sid = max(SESSIONS, default=0) + 1
            SESSIONS[sid] = {"key": secrets.token_hex(16), "fleet": fleet, "last": time.time(), "closed": None}
            key = SESSIONS[sid]["key"]
        return "OK<br>Session ID : %d<br>Session Key : %s" % (sid, key), "session %d created for %s" % (sid, fleet)


class Handler(BaseHTTPRequestHandler):
    protocol_version = "HTTP/1.1"
    portal = None  # set in main

    def log_message(self, fmt, *args):
        pass

    def reply(self, status, body, ctype="text/html; charset=utf-8", decision="", headers=()):
        data = body if isinstance(body, bytes) else body.encode("utf-8")
        self.send_response(status)
        self.send_header("Content-Type", ctype)
        self.send_header("Content-Length", str(len(data)))
        for h in headers:
            self.send_header(*h)
        self.end_headers()
        if self.command != "HEAD":
            self.wfile.write(data)
        path = re.sub(r"(?i)\b(p|password|Password)=[^&]*", r"\1=***", self.path)
        host = "" if self.command == "CONNECT" else self.headers.get("Host", "")
        self.portal.log("%s %s %s%s -> %d %s" % (self.client_address[0], self.command, host, path, status, decision))

    def form(self):
        n = int(self.headers.get("Content-Length") or 0)
        raw = self.rfile.read(n).decode("utf-8") if n else ""
        query = urlsplit(self.path).query
        merged = {k: v[0] for k, v in parse_qs(query, keep_blank_values=True).items()}
        if self.headers.get("Content-Type", "").startswith("application/json"):
            merged.update(json.loads(raw or "{}"))
        else:
            merged.update({k: v[0] for k, v in parse_qs(raw, keep_blank_values=True).items()})
        return merged

    # ---- proxy: take the tunnel for our own host names ----
    def do_CONNECT(self):
        host = self.path.rsplit(":", 1)[0]
        proxy = self.portal.data.get("proxy")
        if proxy:
            want = "Basic " + base64.b64encode(("%s:%s" % (proxy["user"], proxy["password"])).encode()).decode()
            if self.headers.get("Proxy-Authorization") != want:
                return self.reply(407, "Proxy login required", "text/plain", "proxy: credentials missing or wrong",
                                  [("Proxy-Authenticate", 'Basic realm="docsportal"')])
        if not any(host == h or h.startswith(".") and host.endswith(h) for h in self.portal.data.get("hosts", [])):
            return self.reply(403, "Host not served here", "text/plain", "proxy: refused %s" % host)
        self.send_response(200, "Connection established")
        self.end_headers()
        self.portal.log("%s CONNECT %s -> 200 tunnel served here" % (self.client_address[0], self.path))
        self.request = self.server.tls.wrap_socket(self.connection, server_side=True)
        self.setup()

    def do_GET(self):
        self.route()

    def do_POST(self):
        self.route()

    def do_HEAD(self):
        self.route()

    def route(self):
        p = self.portal
        path = unquote(urlsplit(self.path).path)
        f = self.form()
        if path == "/web_console_redirect/Account/DesktopConsoleAuthenticate":
            reply, decision = p.login(f)
            return self.reply(200, json.dumps(reply), "application/json", decision)
        if path == "/Inquiry/GetACForLogin.aspx":
            return self.tail_list(f)
        if path == "/Inquiry/GetConsoleMenuConfiguration.aspx":
            fid = p.fleet_of(f.get("kuserdir", ""))
            menu = p.fleets[fid].get("menu", {}) if fid else {}
            return self.reply(200, json.dumps(menu), "application/json", "menu for %s -> fleet %s" % (f.get("kuserdir"), fid))
        if path == "/SessionControl/CreateSession.aspx":
            text, decision = p.create_session(f.get("fleet", ""))
            return self.reply(200, text, decision=decision)
        if path == "/SessionControl/KeepAliveSession.aspx":
            s = p.session(f.get("SessionId"), f.get("SessionKey", ""))
            if s is None:
                return self.reply(200, "Failure<br>Session expired or unknown", decision="keep-alive %s: Failure" % f.get("SessionId"))
            return self.reply(200, "OK<br>Session ID : %s" % f.get("SessionId"), decision="keep-alive %s: OK" % f.get("SessionId"))
        if path == "/SessionControl/CloseSession.aspx":
            with LOCK:
                s = SESSIONS.get(int(f.get("SessionId", "0") or 0))
                if s and not s["closed"]:
                    s["closed"] = "closed"
            return self.reply(200, "OK<br>Session closed" if s else "Failure<br>Unknown session",
                              decision="close session %s: %s" % (f.get("SessionId"), "closed" if s else "unknown"))
        if path == "/LibraryManagement/OpenVD.aspx":
            return self.open_vd(f)
        if path == "/Account/DesktopAuthenticate":
            return self.desktop_authenticate(f)
        if path == "/Services/WinConsoleUpdater.asmx/GetLatestVersion":
            return self.latest_version(f)
        if path.startswith("/Downloads/"):
            return self.download(path)
        m = re.match(r"^/([^/]+_(?:groundconsole|type|flight)_\d+)(/.*)?$", path)
        if m:
            return self.dav_get(m.group(1), m.group(2) or "/")
        return self.page(path, f)

    def tail_list(self, f):
        p, uid = self.portal, f.get("Login", "")
        if not p.password_ok(uid, f.get("Password", "")):
            return self.reply(200, "[]" if f.get("ContentType") == "json" else "<html></html>",
                              "text/plain", "tail list: login %r refused" % uid)
        acs = p.aircraft_of(uid)
        fl = p.fleets[p.users[uid]["fleet"]]
        if f.get("ContentType") == "json" and fl.get("tail_format", "json") == "json":
            return self.reply(200, json.dumps(acs), "application/json", "tail list %s: %d (json)" % (uid, len(acs)))
        rows = "".join("%s|%s|%s|%s<br/>" % (a["ACkuser"], a["TailNum"], a["ACModel"], a.get("Access", "ReadWrite")) for a in acs)
        return self.reply(200, "<html>%s</html>" % rows, decision="tail list %s: %d (html)" % (uid, len(acs)))

    def open_vd(self, f):
        p = self.portal
        s = p.session(f.get("SessionID"), f.get("SessionKey", ""))
        kud, lib = f.get("kuserdir", ""), f.get("Library", "")
        kind = {"fleet": "groundconsole", "aircraft": "groundconsole", "type": "type", "flight": "flight"}.get(lib)
        if s is None or kind is None or p.fleet_of(kud) != p.fleet_of(s["fleet"]):
            return self.reply(403, self.html("Open virtual directory", [("Result", "refused"), ("Session", "not valid")
                              if s is None else ("Library", lib or "none")]), decision="OpenVD %s %s refused" % (kud, lib))
        name = "%s_%s_%s" % (kud, kind, f.get("SessionID"))
        folder = os.path.join(p.dav, name)
        os.makedirs(folder, exist_ok=True)
        if kind == "type":  # one sub-folder per aircraft type of the fleet
            for a in p.fleets[p.fleet_of(kud)].get("aircraft", []):
                os.makedirs(os.path.join(folder, a["ACModel"]), exist_ok=True)
        return self.reply(200, self.html("Open virtual directory", [("Folder", name + "/"), ("Library", lib),
                          ("Session", "valid (%s)" % f.get("SessionID"))]), decision="OpenVD created %s" % name)

    def dav_get(self, name, sub):
        p = self.portal
        sid = name.rsplit("_", 1)[1]
        with LOCK:
            s = SESSIONS.get(int(sid))
        fid = p.fleet_of(s["fleet"]) if s else None
        folder = os.path.join(p.dav, name)
        target = os.path.normpath(os.path.join(folder, sub.lstrip("/")))
        if fid is None or not p.session(sid, touch=False) or not target.startswith(folder) or not os.path.exists(target):
            return self.reply(404, "Not found", "text/plain", "WebDAV %s%s: no open session folder" % (name, sub))
        dav = p.fleets[fid]["webdav"]
        want = "Basic " + base64.b64encode(("%s:%s" % (dav["user"], dav["password"])).encode()).decode()
        if self.headers.get("Authorization") != want:
            return self.reply(401, "Unauthorized", "text/plain", "WebDAV %s: credentials refused" % name,
                              [("WWW-Authenticate", 'Basic realm="docsportal"')])
        if self.command not in ("GET", "HEAD"):
            return self.reply(405, "Method not allowed", "text/plain", "WebDAV %s %s: not served" % (self.command, name))
        if os.path.isfile(target):
            with open(target, "rb") as fh:
                return self.reply(200, fh.read(), "application/octet-stream", "WebDAV file %s%s" % (name, sub))
        entries = sorted(os.listdir(target))
        body = "<html><body><h1>%s</h1>\n%s</body></html>" % (html.escape(name + sub), "".join(
            '<a href="%s">%s</a><br>\n' % (quote(e) + ("/" if os.path.isdir(os.path.join(target, e)) else ""), html.escape(e))
            for e in entries))
        return self.reply(200, body, decision="WebDAV list %s%s: %d entries" % (name, sub, len(entries)))

    def desktop_authenticate(self, f):
        p, uid = self.portal, f.get("username", "")
        s = p.session(f.get("sessionId"), f.get("sessionKey", ""))
        if not p.password_ok(uid, f.get("password", "")) or s is None or p.fleet_of(s["fleet"]) != p.fleet_of(uid):
            return self.reply(200, json.dumps({"SessionKey": None, "Success": False}), "application/json",
                              "DesktopAuthenticate %s refused (%s)" % (uid, "session" if s is None else "login"))
        key = secrets.token_hex(16)
        with LOCK:
            WEB_KEYS[key] = (uid, f.get("sessionId"))
        return self.reply(200, json.dumps({"SessionKey": key, "Success": True}), "application/json",
                          "DesktopAuthenticate %s ok" % uid)

    def latest_version(self, f):
        code = f.get("code_id", "")
        up = self.portal.data.get("updater", {}).get(code)
        if up is None:
            return self.reply(404, json.dumps({"Message": "Unknown code id"}), "application/json", "updater: unknown %r" % code)
        url = "https://%s/Downloads/%s/%s" % (self.headers.get("Host"), quote(code), os.path.basename(self.portal.packages[code]))
        return self.reply(200, json.dumps({"CodeID": code, "LatestVersion": up["LatestVersion"], "DownloadUrl": url}),
                          "application/json", "updater %s: %s" % (code, up["LatestVersion"]))

    def download(self, path):
        parts = path.split("/")
        pkg = self.portal.packages.get(parts[2]) if len(parts) == 4 else None
        if pkg is None or os.path.basename(pkg) != parts[3]:
            return self.reply(404, "Not found", "text/plain", "download: no package")
        with open(pkg, "rb") as fh:
            return self.reply(200, fh.read(), "application/octet-stream", "download %s" % os.path.basename(pkg))

    @staticmethod
    def html(title, facts):
        rows = "".join("<tr><th>%s</th><td>%s</td></tr>\n" % (html.escape(k), html.escape(str(v))) for k, v in facts)
        return "<html><head><title>%s</title></head><body>\n<h1>%s</h1>\n<table>\n%s</table>\n</body></html>\n" % (
            html.escape(title), html.escape(title), rows)

    def page(self, path, f):
        p = self.portal
        title = PAGES.get(path)
        facts = [("Page", path), ("Host", self.headers.get("Host", ""))]
        m = re.match(r"^/info/([^/]+)/Index\.html$", path) or re.match(r"^/([^/]+)/Login$", path)
        if path == "/Account/DesktopLogin":
            with LOCK:
                who = WEB_KEYS.pop(f.get("sessionKey", ""), None)
            ok = who is not None and who[0] == f.get("username")
            title, facts = "Web console", facts + [("User", f.get("username", "")), ("Signed in", "yes" if ok else "no")]
        elif title is None and m:
            title = ("Help: " if path.startswith("/info/") else "Web console login: ") + m.group(1)
        elif title is None:
            return self.reply(404, self.html("Not found", facts), decision="no such page")
        if path.endswith("stage.aspx") and f.get("IsPubFleet") == "Y":
            title = "Distribute"
        fleet_key = next((f[k] for k in ("kuserdir", "fleet", "kuser", "CurrentACKuser", "u") if f.get(k)), "")
        fid = p.fleet_of(fleet_key)
        if fid:
            facts.append(("Fleet", "%s (%s)" % (fid, p.fleets[fid]["company"])))
        ac = f.get("FilterSingleTail") or f.get("CurrentACKuser") or (fleet_key if fleet_key != fid else "")
        if ac:
            facts.append(("Aircraft", ac))
        for k, label in (("CurrentType", "Type"), ("AcModel", "Type"), ("Library", "Library"),
                         ("CodeID", "Code ID"), ("CodeId", "Code ID"), ("LoggedInUser", "Logged in user"),
                         ("PreviewServerName", "Preview server")):
            if f.get(k):
                facts.append((label, f[k]))
        if "SessionID" in f:
            s = p.session(f["SessionID"], f.get("SessionKey", ""))
            facts.append(("Session", "valid (%s)" % f["SessionID"] if s else "not valid"))
        if "u" in f and "p" in f:
            facts.append(("Signed in", "yes" if p.password_ok(f["u"], f["p"]) else "no"))
        if f.get("url"):
            facts.append(("Frame", f["url"]))
        if f.get("autoredirectToPage"):
            facts.append(("Open", f["autoredirectToPage"]))
        return self.reply(200, self.html(title, facts), decision=title + "; " + "; ".join("%s=%s" % kv for kv in facts[2:]))


class Server(ThreadingHTTPServer):
    daemon_threads = True

    def finish_request(self, request, client_address):
        """A TLS ClientHello starts with 0x16: serve HTTPS; anything else is a proxy CONNECT."""
        request.settimeout(120)
        try:
            if request.recv(1, socket.MSG_PEEK) == b"\x16":
                request = self.tls.wrap_socket(request, server_side=True)
            Handler(request, client_address, self)
        except (ssl.SSLError, OSError, ConnectionError):
            pass


def main():
    ap = argparse.ArgumentParser(description="docsportal stand-in")
    ap.add_argument("port", nargs="?", type=int, default=int(os.environ.get("DOCSPORTAL_PORT", "8443")))
    ap.add_argument("--data", default=os.path.join(HERE, "data.json"))
    ap.add_argument("--var", default=os.path.join(HERE, "var"), help="session folders and built packages")
    ap.add_argument("--log", default=os.environ.get("DOCSPORTAL_LOG", os.path.join(HERE, "docsportal.log")))
    ap.add_argument("--idle", type=int, default=None, help="session idle time in seconds (default: data)")
    ap.add_argument("--certs", default=os.path.join(HERE, "certs"))
    args = ap.parse_args()
    os.makedirs(args.var, exist_ok=True)
    Handler.portal = Portal(args)
    srv = Server(("127.0.0.1", args.port), Handler)
    srv.tls = ssl.create_default_context(ssl.Purpose.CLIENT_AUTH)
    srv.tls.load_cert_chain(os.path.join(args.certs, "server.crt"), os.path.join(args.certs, "server.key"))
    Handler.portal.log("listening on https://localhost:%d (idle %ss)" % (args.port, Handler.portal.idle))
    print("docsportal stand-in on https://localhost:%d, log %s" % (args.port, args.log), flush=True)
    try:
        srv.serve_forever()
    except KeyboardInterrupt:
        pass


if __name__ == "__main__":
    main()
