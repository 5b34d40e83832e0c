// Stand-in for the Unity engine: the host program's setting GAME_HOST, applied to the engine's HTTP requests (WWW,
// UnityWebRequest). A plain host ("127.0.0.1") replaces the URL's host only; an origin ("http://127.0.0.1:18080")
// replaces its scheme, host and port. Path and query are kept; unset, the URL stays as written.
using System;

namespace UnityEngine
{
    internal static class GameHostUrl
    {
        internal static string Apply(string url)
        {
            string gameHost = Environment.GetEnvironmentVariable("GAME_HOST");
            if (string.IsNullOrEmpty(gameHost)) return url;
            if (!gameHost.Contains("://")) return new UriBuilder(url) { Host = gameHost }.Uri.AbsoluteUri;
            Uri origin = new Uri(gameHost);
            return new UriBuilder(url) { Scheme = origin.Scheme, Host = origin.Host, Port = origin.Port }.Uri.AbsoluteUri;
        }
    }
}
