/*
 * Stands up a small HTTP host on the loopback address that serves a node's file list and zips,
 * boots the Login scene with GAME_HOST pointed at it, then drives SoftUpdateModule through the
 * server-list page's dialog or through IsNeedUpdate and DownloadAll directly. Each test checks
 * which paths the host was asked for, the files left under the download folder and the state
 * loaded from them. Boot and End share s_GameHostBefore and the process-wide GAME_HOST variable,
 * and both delete softUpdates_OutPutPath, so each test must call Boot first and End in its
 * finally.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The soft update. The file list of a node comes from the soft-update host, the files are downloaded,
// checked against their MD5, and the zips unpacked under persistentDataPath; the asset rows are read from there.
[Collection("engine")]
public class SoftUpdateTests
{
    /// <summary>
    /// The node number that names both the list path ("list/130.txt") and the node's file folder
    /// ("node130/").
    /// </summary>
    const int Node = 130;

    // The soft-update host on this machine: serves files by their path below RPS_ProjectSettings.softUpdateUrl
    // ("list/130.txt", "node130/a.zip") and records every path asked for.
    sealed class SoftUpdateHost : IDisposable
    {
        readonly HttpListener m_Listener = new HttpListener();
        /// <summary>
        /// The URL path of softUpdateUrl with exactly one trailing slash; Serve strips it so a
        /// request for it plus "list/130.txt" looks up the key "list/130.txt".
        /// </summary>
        readonly string m_Root = new Uri(RPS_ProjectSettings.softUpdateUrl).AbsolutePath.TrimEnd('/') + "/";
        /// <summary>
        /// Serve runs on its own thread while the test thread calls Put and RequestCount, so both
        /// this map and m_Requested are only touched under lock on m_Files.
        /// </summary>
        readonly Dictionary<string, byte[]> m_Files = new Dictionary<string, byte[]>();
        readonly List<string> m_Requested = new List<string>();
        public readonly string Origin;

        public SoftUpdateHost()
        {
            // Binding port 0 lets the OS pick a free port; the probe is stopped at once so the
            // HttpListener can take that port.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Origin = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            m_Listener.Prefixes.Add(Origin + "/");
            m_Listener.Start();
            // A background thread, so a listener left running does not keep the test process
            // alive.
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Put(string path, byte[] body) { lock (m_Files) m_Files[path] = body; }

        public int RequestCount(string path) { lock (m_Files) return m_Requested.Count(p => p == path); }

        void Serve()
        {
            while (m_Listener.IsListening)
            {
                HttpListenerContext context;
                // GetContext throws once Dispose closes the listener, which ends this thread.
                try { context = m_Listener.GetContext(); } catch { return; }
                string path = context.Request.Url.AbsolutePath;
                // A path outside the root is kept whole, which is why a file can be put under
                // "/node.txt".
                path = path.StartsWith(m_Root) ? path.Substring(m_Root.Length) : path;
                byte[] body;
                lock (m_Files)
                {
                    // Every request is counted, including ones answered 404.
                    m_Requested.Add(path);
                    m_Files.TryGetValue(path, out body);
                }
                context.Response.StatusCode = body == null ? 404 : 200;
                if (body != null) context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }

        public void Dispose() { m_Listener.Close(); }
    }

    /// <summary>
    /// Takes name and text in pairs: Zip("a.txt", "a") makes one entry; an odd count throws on the
    /// missing text.
    /// </summary>
    static byte[] Zip(params string[] nameAndText)
    {
        MemoryStream ms = new MemoryStream();
        // The stream is left open because disposing the archive writes its central directory, and
        // ToArray must read the finished bytes afterwards.
        using (ZipArchive zip = new ZipArchive(ms, ZipArchiveMode.Create, true))
        {
            for (int i = 0; i < nameAndText.Length; i += 2)
            {
                using (StreamWriter w = new StreamWriter(zip.CreateEntry(nameAndText[i]).Open())) w.Write(nameAndText[i + 1]);
            }
        }
        return ms.ToArray();
    }

    /// <summary>
    /// 32 lowercase hex digits, to match the case written into the list.
    /// </summary>
    static string Md5(byte[] bytes) { return Convert.ToHexString(MD5.HashData(bytes)).ToLowerInvariant(); }

    // The node's list, in the form SoftUpdateModule parses: { "file": [size, "md5"] }.
    static byte[] List(params (string name, int size, string md5)[] files)
    {
        // ("a.zip", 120, "abc") gives {"a.zip":[120,"abc"]}; names are not escaped, so they must
        // hold no quotes.
        return Encoding.UTF8.GetBytes("{" + string.Join(",", files.Select(f => "\"" + f.name + "\":[" + f.size + ",\"" + f.md5 + "\"]")) + "}");
    }

    static string Downloaded(string path) { return Path.Combine(Application.persistentDataPath, "AssetBundles", "Android", path); }

    // Boots the "Login" scene to the language choice, with GAME_HOST pointing at the host; DataModuleManager has made
    // the soft-update module by then.
    static SoftUpdateModule Boot(string gameHost)
    {
        EngineHost.Reset();
        PlayerPrefs.DeleteAll();
        // Removing earlier downloads keeps a previous test's finished files from counting as
        // already updated.
        if (Directory.Exists(SoftUpdateModule.softUpdates_OutPutPath)) Directory.Delete(SoftUpdateModule.softUpdates_OutPutPath, true);
        // Saved before overwriting so End can restore it; a null saved value makes End remove the
        // variable.
        s_GameHostBefore = Environment.GetEnvironmentVariable("GAME_HOST");
        Environment.SetEnvironmentVariable("GAME_HOST", gameHost);
        LoginScene.Build();
        EngineHost.Run(FrameLimit, () => UnityEngine.Object.FindObjectOfType<Login_Main_LanguageChoose_UIView>() != null);
        Assert.True(Singleton<SoftUpdateModule>.isSingletonExist());
        return Singleton<SoftUpdateModule>.Ins;
    }

    // Opens the server-list page as Login_Main_UIView does after the login; it starts the soft update at once.
    static void OpenServerList()
    {
        // The loading screen is turned off only in the view's creation callback, as the page's own
        // caller does.
        Singleton<LoadingViewModule>.Ins.Loading(true, false);
        Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<Login_Main_serverlist_UIView>("Login_Main_serverlist",
            view => Singleton<LoadingViewModule>.Ins.Loading(false, false), (object)null);
    }

    static SystemDialog_Text_UIView Dialog() { return UnityEngine.Object.FindObjectOfType<SystemDialog_Text_UIView>(); }

    // The dialog is ready once its buttons are set up and its text is filled in.
    static bool DialogReady()
    {
        // The text check is what tells a filled dialog from one still being set up.
        return Dialog() != null && Dialog().GetComponentInChildren<BtnClickEvent>(true) != null
            && Dialog().GetComponentsInChildren<Text>(true).First(t => t.name == "Text_content").text != "";
    }

    static string s_GameHostBefore;

    // Leaves no downloaded files and no GAME_HOST of this test behind for the next test.
    static void End()
    {
        EngineHost.Reset();
        Environment.SetEnvironmentVariable("GAME_HOST", s_GameHostBefore);
        if (Directory.Exists(SoftUpdateModule.softUpdates_OutPutPath)) Directory.Delete(SoftUpdateModule.softUpdates_OutPutPath, true);
    }

    // As Login_Main_serverlist_UIView asks: does the node need an update, and how many bytes.
    static (bool need, long size) IsNeedUpdate(SoftUpdateModule module)
    {
        (bool, long)? answer = null;
        // The callback may arrive frames later, so frames run until it fires; Assert.NotNull fails
        // if it never does within FrameLimit.
        module.IsNeedUpdate(Node, (need, size) => answer = (need, size));
        EngineHost.Run(FrameLimit, () => answer != null);
        Assert.NotNull(answer);
        return answer.Value;
    }

    // As Login_Main_serverlist_UIView downloads a node: DownloadAll, then wait for completion or an error.
    static (bool? completed, string error) DownloadAll(SoftUpdateModule module)
    {
        bool? completed = null;
        string error = null;
        // Progress is ignored; both results still null after the run means the download neither
        // finished nor failed in time.
        module.DownloadAll(ok => completed = ok, e => error = e, progress => { });
        EngineHost.Run(FrameLimit, () => completed != null || error != null);
        return (completed, error);
    }

    [Fact]
    public void The_server_list_page_asks_then_downloads_an_update_unpacks_it_under_persistentDataPath_and_loads_its_asset_rows()
    {
        using (SoftUpdateHost host = new SoftUpdateHost())
        {
            // The zip holds an asset row table mapping hero_01 to bundle_heroes, checked below
            // once the page loads it, plus a plain file in a subfolder.
            byte[] zip = Zip("AssetRowNet.txt", "assetID|assetPath┤\nhero_01|bundle_heroes┤\n", "heroes/hero_01.txt", "hero");
            host.Put("list/" + Node + ".txt", List(("settings.zip", zip.Length, Md5(zip))));
            host.Put("node" + Node + "/settings.zip", zip);
            try
            {
                Boot(host.Origin);
                OpenServerList();
                EngineHost.Run(FrameLimit, DialogReady);
                Assert.NotNull(Dialog());
                // The page only asks first; nothing is fetched until the dialog is confirmed.
                Assert.Equal(0, host.RequestCount("node" + Node + "/settings.zip"));

                Click(Dialog(), "Btn_ok");
                // When the update is in, the page loads the asset rows, then the language file, then the settings.
                EngineHost.Run(FrameLimit, () => Singleton<SettingsModule>.isSingletonExist());
                Assert.True(Singleton<SettingsModule>.isSingletonExist());
                Assert.Equal(1, host.RequestCount("node" + Node + "/settings.zip"));
                Assert.Equal("hero", File.ReadAllText(Downloaded("heroes/hero_01.txt")));
                // The downloaded zip is removed from ZipTemp once unpacked.
                Assert.False(File.Exists(Downloaded("ZipTemp/settings.zip")));
                Assert.Equal("bundle_heroes", Singleton<AssetRowModule>.Ins.AssetID_To_ResourcesDirectoryPath_OrAssetBundleName("hero_01", out AssetRowModule.eAssetType type));
                Assert.Equal(AssetRowModule.eAssetType.AssetBundle, type);
            }
            finally { End(); }
        }
    }

    [Fact]
    public void A_finished_update_is_not_downloaded_again_and_a_changed_file_alone_is_fetched_anew()
    {
        using (SoftUpdateHost host = new SoftUpdateHost())
        {
            byte[] a = Zip("a.txt", "a"), b = Zip("b.txt", "b"), b2 = Zip("b.txt", "b, second edition");
            host.Put("list/" + Node + ".txt", List(("a.zip", a.Length, Md5(a)), ("b.zip", b.Length, Md5(b))));
            host.Put("node" + Node + "/a.zip", a);
            host.Put("node" + Node + "/b.zip", b);
            try
            {
                SoftUpdateModule module = Boot(host.Origin);
                // DownloadAll follows an IsNeedUpdate call as on the page; this answer itself is
                // not checked.
                IsNeedUpdate(module);
                Assert.Equal((true, (string)null), DownloadAll(module));
                Assert.Equal((false, 0L), IsNeedUpdate(module));

                host.Put("list/" + Node + ".txt", List(("a.zip", a.Length, Md5(a)), ("b.zip", b2.Length, Md5(b2))));
                host.Put("node" + Node + "/b.zip", b2);
                // Only the changed entry counts: a matches what was downloaded, so the size is
                // b2's alone.
                Assert.Equal((true, (long)b2.Length), IsNeedUpdate(module));
                Assert.Equal((true, (string)null), DownloadAll(module));
                Assert.Equal("b, second edition", File.ReadAllText(Downloaded("b.txt")));
                // a was fetched once in all, b twice, so the second download fetched only the
                // changed file.
                Assert.Equal(1, host.RequestCount("node" + Node + "/a.zip"));
                Assert.Equal(2, host.RequestCount("node" + Node + "/b.zip"));
                Assert.Equal((false, 0L), IsNeedUpdate(module));
            }
            finally { End(); }
        }
    }

    [Fact]
    public void A_download_that_fails_its_MD5_check_is_reported_neither_unpacked_nor_recorded_and_is_fetched_again()
    {
        using (SoftUpdateHost host = new SoftUpdateHost())
        {
            byte[] zip = Zip("a.txt", "a");
            byte[] corrupt = (byte[])zip.Clone();
            // Flipping every bit of the middle byte keeps the length the list gives but changes
            // the MD5.
            corrupt[corrupt.Length / 2] ^= 0xFF;
            host.Put("list/" + Node + ".txt", List(("a.zip", zip.Length, Md5(zip))));
            host.Put("node" + Node + "/a.zip", corrupt);
            try
            {
                SoftUpdateModule module = Boot(host.Origin);
                IsNeedUpdate(module);
                // A failed check reports through the error callback only; the completion callback
                // is never called.
                Assert.Equal(((bool?)null, "hash mismatch: a.zip"), DownloadAll(module));
                Assert.False(File.Exists(Downloaded("a.txt")));
                // The failed file is not recorded as downloaded, so the node still needs its full
                // size.
                Assert.Equal((true, (long)zip.Length), IsNeedUpdate(module));

                host.Put("node" + Node + "/a.zip", zip);
                Assert.Equal((true, (string)null), DownloadAll(module));
                Assert.Equal("a", File.ReadAllText(Downloaded("a.txt")));
            }
            finally { End(); }
        }
    }

    [Fact]
    public void A_download_that_fails_on_the_server_list_page_ends_in_the_network_error_dialog()
    {
        using (SoftUpdateHost host = new SoftUpdateHost())
        {
            byte[] zip = Zip("a.txt", "a");
            host.Put("list/" + Node + ".txt", List(("a.zip", zip.Length, Md5(zip))));
            // A zero-filled body of the right length, whose MD5 does not match the list's.
            host.Put("node" + Node + "/a.zip", new byte[zip.Length]);
            try
            {
                Boot(host.Origin);
                OpenServerList();
                EngineHost.Run(FrameLimit, DialogReady);
                Click(Dialog(), "Btn_ok");
                Func<string> text = () => Dialog()?.GetComponentsInChildren<Text>(true).First(t => t.name == "Text_content").text;
                // The first dialog is the update question, so waiting for any ready dialog is not
                // enough; this waits for the network-error text itself.
                EngineHost.Run(FrameLimit, () => DialogReady() && text() == GameText_BeforeLoadSettings.login_message_Network_error);
                Assert.Equal(GameText_BeforeLoadSettings.login_message_Network_error, text());
            }
            finally { End(); }
        }
    }

    [Fact]
    public void A_property_read_from_a_reply_ends_before_its_line_break()
    {
        using (SoftUpdateHost host = new SoftUpdateHost())
        {
            // A plain reply of key=value lines ending in line breaks, not a file list; the key
            // keeps its leading slash since it is outside the root.
            host.Put("/node.txt", Encoding.UTF8.GetBytes("nodeMD5=abc\nstatus=1\n"));
            try
            {
                Boot(host.Origin);
                TeldatiaHttpHelper http = new TeldatiaHttpHelper(host.Origin + "/node.txt");
                bool done = false;
                http.Send(() => done = true);
                EngineHost.Run(FrameLimit, () => done);
                // Each value stops before its line break: "abc", not "abc\n".
                Assert.Equal("abc", http.GET("nodeMD5"));
                Assert.Equal("1", http.GET("status"));
            }
            finally { End(); }
        }
    }

    [Fact]
    public void Files_named_for_another_language_are_left_out_of_the_update()
    {
        using (SoftUpdateHost host = new SoftUpdateHost())
        {
            // Only the list is served; the sizes show what is counted: with zhtw chosen,
            // enus_text.zip is left out, so 100 + 3 = 103.
            host.Put("list/" + Node + ".txt", List(("common.zip", 100, "x"), ("enus_text.zip", 20, "y"), ("zhtw_text.zip", 3, "z")));
            try
            {
                // A static setting that decides which language-named files count.
                Config_callavo.i18n = Config_callavo.I18n.zhtw;
                Assert.Equal((true, 103L), IsNeedUpdate(Boot(host.Origin)));
            }
            finally { End(); }
        }
    }

    [Fact]
    public void With_the_soft_update_host_unreachable_the_server_list_page_asks_nothing_and_goes_on_to_the_settings()
    {
        // A port that was free and is released again, so nothing listens there and every request
        // fails to connect.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        string closed = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        try
        {
            SoftUpdateModule module = Boot(closed);
            // An unreachable host is answered as nothing to update rather than as an error.
            Assert.Equal((false, 0L), IsNeedUpdate(module));
            OpenServerList();
            EngineHost.Run(FrameLimit, () => Singleton<SettingsModule>.isSingletonExist());
            Assert.True(Singleton<SettingsModule>.isSingletonExist());
            // No dialog at all: neither the update question nor the network-error message.
            Assert.Null(Dialog());
        }
        finally { End(); }
    }
}
