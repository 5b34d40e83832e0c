// Stand-in for the game's sign-in service, the web login that WebLoginService posts its forms to (https://login.example/
// <page>.jsp, reached through GAME_HOST as an origin such as "http://127.0.0.1:18080"). It listens on 127.0.0.1 for its
// pages' paths only, so that it shares the CDN stand-in's port (the longer prefix wins), and answers each form POST with
// the JSON reply that WebLoginService reads, from accounts kept in memory: "check" "1" when done, "2" when the account
// exists already, "-1" when the data is wrong (an unknown account or sid, a wrong password), as the comment of
// WebLoginService.HttpAccountBinding gives them; "sid" the number of the account, "token" a new one each login, "account"
// the name to log in with. An account (a sid) has one or more ways in: a visitor name, an e-mail and password, a social id.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Web;

public class WebLoginStandIn
{
    static readonly string[] Pages = { "try_account", "try_login", "add_fast_account", "fast_login", "openid_binding",
        "account_binding", "add_account", "login", "check_mail", "change_password" };

    // A way into an account: a visitor name (no password), an e-mail with its password, or a social id (BindInfo).
    class Login
    {
        public int Sid;
        public string Account;
        public string Password;
        public string BindInfo;
    }

    readonly List<Login> m_Logins = new List<Login>();
    int m_LastSid;
    HttpListener m_Listener;

    public void Start(int port)
    {
        m_Listener = new HttpListener();
        foreach (string page in Pages) m_Listener.Prefixes.Add("http://127.0.0.1:" + port + "/" + page + ".jsp/");
        m_Listener.Start();
        HttpListener listener = m_Listener;
        Thread thread = new Thread(() => Serve(listener)) { IsBackground = true, Name = "WebLoginStandIn" };
        thread.Start();
    }

    public void Stop()
    {
        if (m_Listener == null) return;
        m_Listener.Close();
        m_Listener = null;
    }

    void Serve(HttpListener listener)
    {
        try
        {
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                HttpListenerResponse response = context.Response;
                if (context.Request.HttpMethod != "POST") response.StatusCode = 405;
                else
                {
                    string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
                    string page = Path.GetFileNameWithoutExtension(context.Request.Url.AbsolutePath);
                    byte[] reply = Encoding.UTF8.GetBytes(JsonSerializer.Serialize(Answer(page, HttpUtility.ParseQueryString(body))));
                    response.ContentType = "application/json";
                    response.ContentLength64 = reply.Length;
                    response.OutputStream.Write(reply, 0, reply.Length);
                }
                response.Close();
            }
        }
        catch (HttpListenerException) { }
        catch (ObjectDisposedException) { }
        catch (InvalidOperationException) { }
    }

    Dictionary<string, string> Answer(string page, NameValueCollection form)
    {
        string account = form["account"];
        Login owner = m_Logins.Find(l => l.Sid.ToString() == form["sid"]);
        Login known;
        switch (page)
        {
            case "try_account":
                return Created(Add(0, null, null, null, "guest"));
            case "try_login":
                return LoggedIn(m_Logins.Find(l => l.Account == account && l.Password == null && l.BindInfo == null));
            case "add_fast_account":
                known = m_Logins.Find(l => l.BindInfo != null && l.BindInfo == form["bind_info"]);
                return LoggedIn(known ?? Add(0, null, null, form["bind_info"], "fast"));
            case "fast_login":
                return LoggedIn(m_Logins.Find(l => l.Account == account && l.BindInfo != null && l.BindInfo == form["bind_info"]));
            case "openid_binding":
                if (owner == null) return Check("-1");
                if (m_Logins.Exists(l => l.BindInfo == form["bind_info"] || l.Sid == owner.Sid && l.BindInfo != null)) return Check("2");
                Add(owner.Sid, null, null, form["bind_info"], "fast");
                return Check("1");
            case "account_binding":
                if (owner == null) return Check("-1");
                if (m_Logins.Exists(l => l.Account == form["account_id"])) return Check("2");
                Add(owner.Sid, form["account_id"], form["password"], null, null);
                return Check("1");
            case "add_account":
                if (m_Logins.Exists(l => l.Account == account)) return Check("2");
                return Created(Add(0, account, form["password"], null, null));
            case "login":
                return LoggedIn(m_Logins.Find(l => l.Account == account && l.Password != null && l.Password == form["password"]));
            case "check_mail":
                return Check(m_Logins.Exists(l => l.Account == account && l.Password != null) ? "1" : "-1");
            default: // change_password
                known = m_Logins.Find(l => l.Account == account && l.Password != null && l.Password == form["old_password"]);
                if (known == null) return Check("-1");
                known.Password = form["new_password"];
                return Check("1");
        }
    }

    // A new way in; sid 0 opens a new account. A visitor or social login is named after its account's sid.
    Login Add(int sid, string account, string password, string bindInfo, string namePrefix)
    {
        Login login = new Login { Sid = sid == 0 ? ++m_LastSid : sid, Account = account, Password = password, BindInfo = bindInfo };
        if (namePrefix != null) login.Account = namePrefix + login.Sid;
        m_Logins.Add(login);
        return login;
    }

    static Dictionary<string, string> Check(string check)
    {
        return new Dictionary<string, string> { ["check"] = check };
    }

    static Dictionary<string, string> Created(Login login)
    {
        return new Dictionary<string, string> { ["check"] = "1", ["sid"] = login.Sid.ToString(), ["account"] = login.Account };
    }

    static Dictionary<string, string> LoggedIn(Login login)
    {
        if (login == null) return Check("-1");
        Dictionary<string, string> reply = Created(login);
        reply["token"] = Guid.NewGuid().ToString("N");
        return reply;
    }
}
