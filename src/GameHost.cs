using System;

/// <summary>
/// The one setting that points the code's fixed addresses at another machine: the environment variable
/// GAME_HOST, either a plain host ("127.0.0.1") or an HTTP origin ("http://127.0.0.1:18080"). Unset, every
/// address stays as written.
/// </summary>
public static class GameHost
{
    /// <summary>Sockets: the host to connect to instead of iHost (the origin's host); the port stays.</summary>
    public static string Host(string iHost)
    {
        string tGameHost = Environment.GetEnvironmentVariable("GAME_HOST");
        if (string.IsNullOrEmpty(tGameHost)) return iHost;
        return tGameHost.Contains("://") ? new Uri(tGameHost).Host : tGameHost;
    }

    /// <summary>HTTP: a plain host replaces the URL's host only; an origin replaces its scheme, host and port.
    /// Path and query stay.</summary>
    public static string Url(string iUrl)
    {
        string tGameHost = Environment.GetEnvironmentVariable("GAME_HOST");
        if (string.IsNullOrEmpty(tGameHost)) return iUrl;
        if (!tGameHost.Contains("://")) return new UriBuilder(iUrl) { Host = tGameHost }.Uri.AbsoluteUri;
        Uri tOrigin = new Uri(tGameHost);
        return new UriBuilder(iUrl) { Scheme = tOrigin.Scheme, Host = tOrigin.Host, Port = tOrigin.Port }.Uri.AbsoluteUri;
    }
}
