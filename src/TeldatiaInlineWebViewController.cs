/*
 * Shows and closes an Android inline web view over a screen rectangle through a Java plugin whose
 * instance is fetched once and cached in the static _plugin. The two Show overloads turn a
 * RectTransform into screen coordinates through a camera. ShowURL then scales those coordinates by
 * the reciprocal of Utility.ScreenQualityRatio and by the display density before passing them,
 * with a callback object and method name, to the plugin. OnGUI draws test buttons for this flow
 * and shows the shared GUI_message, which ShowURL and the deep-link callback onDeeplink overwrite.
 * ParseUrl splits a URL's query string into a key/value dictionary.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TeldatiaInlineWebViewController : MonoBehaviour
{
    /// <summary>
    /// Static, so one plugin instance is shared by every controller; whichever of ShowURL or
    /// CloseWebView runs first fetches it.
    /// </summary>
    static AndroidJavaObject _plugin;

    /// <summary>
    /// GUI訊息
    /// </summary>
    static string GUI_message = "測試訊息";

    /// <summary>
    /// 設定的URL網址
    /// </summary>
    [Tooltip("設定的URL網址")]
    public string Test_URL = "https://announcement.example/announcement_index.jsp"; //Inspector面板設定的URL網址
    /// <summary>
    /// deep link的目標網址
    /// </summary>
    string deeplink_url = "t12kdeeplinkscheme://deep_link?system_id=5&mission=123456"; //deep link的目標網址

    private void OnGUI()
    {
        GUILayout.Space(50);
        GUILayout.Label("測試資訊：" + GUI_message);
        GUILayout.Space(50);
        if (GUILayout.Button("ShowWebPage", GUILayout.Width(100), GUILayout.Height(100)))
        {
            //繪製GUILayout範圍內的WebView
            Show(Test_URL, GetComponent<Camera>(), GetComponent<RectTransform>(), gameObject.name, "onDeeplink");
        }

        GUILayout.Space(50);
        if (GUILayout.Button("CloseWebPage", GUILayout.Width(100), GUILayout.Height(100)))
        {
            //關閉WebView
            CloseWebView();
        }


        GUILayout.Space(50);

        if (GUILayout.Button("ChangeScreen8x6", GUILayout.Width(100), GUILayout.Height(100)))
        {
            // The true argument requests fullscreen; the web view is not moved, so press
            // ShowWebPage again to place it for the new size.
            Screen.SetResolution(800, 600, true);
        }

        if (GUILayout.Button("ChangeScreen1136", GUILayout.Width(100), GUILayout.Height(100)))
        {
            Screen.SetResolution(1136, 640, true);
        }
    }

    /// <summary>
    /// 繪製WebView
    /// </summary>
    /// <param name="url">WebView显示的URL</param>
    /// <param name="canvas">画布</param>
    /// <param name="rectTransform">矩形(大小，位置)</param>
    /// <param name="objectName">游戏对象的名称</param>
    /// <param name="methodName">游戏对象的方法(deep link回呼函數名稱)</param>
    public static void Show(string url, Canvas canvas, RectTransform rectTransform, string objectName, string methodName)
    {
        Vector3[] _corners = new Vector3[4];
        rectTransform.GetWorldCorners(_corners);
        // Delegates to the camera overload with the canvas's world camera.
        Show(url, canvas.worldCamera, rectTransform, objectName, methodName);
    }

    /// <summary>
    /// 繪製WebView
    /// </summary>
    /// <param name="url">WebView显示的URL</param>
    /// <param name="useCamera">相机</param>
    /// <param name="rectTransform">矩形(大小，位置)</param>
    /// <param name="objectName">游戏对象的名称</param>
    /// <param name="methodName">游戏对象的方法(deep link回呼函數名稱)</param>
    public static void Show(string url, Camera useCamera, RectTransform rectTransform, string objectName, string methodName)
    {
        Vector3[] _corners = new Vector3[4];
        rectTransform.GetWorldCorners(_corners);
        // Corner 1 from GetWorldCorners is the top-left and corner 3 the bottom-right, so these
        // hold those two screen points.
        Vector2 LeftBottom = RectTransformUtility.WorldToScreenPoint(useCamera, _corners[1]);
        Vector2 RightTop = RectTransformUtility.WorldToScreenPoint(useCamera, _corners[3]);
        // Screen y grows upward, so Screen.height minus the top edge gives the distance from the
        // top. With a height of 1080, top-left (100, 900) and bottom-right (500, 300), this sends
        // x=100, y=180, width=400, height=600.
        ShowURL(url, LeftBottom.x, Screen.height - LeftBottom.y, RightTop.x - LeftBottom.x, LeftBottom.y - RightTop.y, objectName, methodName);
    }

    /// <summary>
    /// 繪製WebView
    /// </summary>
    /// <param name="url">WebView显示的URL</param>
    /// <param name="x">WebView左下角屏幕坐标</param>
    /// <param name="y">WebView左下角屏幕坐标</param>
    /// <param name="width">WebView宽度</param>
    /// <param name="height">WebView高度</param>
    /// <param name="objectName">游戏对象的名称</param>
    /// <param name="methodName">游戏对象的方法</param>
    public static void ShowURL(string url, float x, float y, float width, float height, string objectName, string methodName)
    {
        // Multiplying by the reciprocal means a ScreenQualityRatio of 0.5 doubles every coordinate
        // and size.
        float ratio = 1 / Utility.ScreenQualityRatio;
        x *= ratio;
        y *= ratio;
        width *= ratio;
        height *= ratio;

        // The logged values are after the quality scaling but before the density division below.
        GUI_message = "網址:" + url + "  X/Y:" + x + "," + y + ", W/H:" + width + "," + height;

        Debug.LogWarning(GUI_message);

        //安卓DPI密度值
        float Android_DPI = GetAndroidDPI() / 160f;

        // The lazy fetch also lets CloseWebView run before any Show.
        if (_plugin == null)
        {
            using (AndroidJavaClass _javaClass = new AndroidJavaClass("plugin.teldatia.com.auerwebview.EtceteraPlugin"))
            {
                _plugin = _javaClass.CallStatic<AndroidJavaObject>("instance");
            }
        }
        // Sizes are divided by the display density (densityDpi / 160), so a density of 2
        // sends a width of 600 as 300.
        _plugin.Call("inlineWebViewShow", url, (int)(x / Android_DPI), (int)(y / Android_DPI), (int)(width / Android_DPI), (int)(height / Android_DPI), objectName, methodName, RPS_ProjectSettings.UrlDeeplinkScheme);
    }

    /// <summary>
    /// 关闭WebView
    /// </summary>
    public static void CloseWebView()
    {
        if (_plugin == null)
        {
            using (AndroidJavaClass _javaClass = new AndroidJavaClass("plugin.teldatia.com.auerwebview.EtceteraPlugin"))
            {
                _plugin = _javaClass.CallStatic<AndroidJavaObject>("instance");
            }
        }
        // The same cached instance receives the close call.
        _plugin.Call("inlineWebViewClose");
    }

    /// <summary>
    /// Closes the web view when this component is destroyed.
    /// </summary>
    void OnDestroy()
    {
        CloseWebView();
    }

    /// <summary>
    /// 取得安卓DPI
    /// </summary>
    /// <returns></returns>
    private static int GetAndroidDPI()
    {
        // Off Android, 160 makes the density factor in ShowURL exactly 1, so sizes pass through
        // undivided.
        if (Application.platform != RuntimePlatform.Android)
            return 160;

        using (var unityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (new AndroidJavaClass("android.util.DisplayMetrics"))
            {
                using (var displayMetrics = new AndroidJavaObject("android.util.DisplayMetrics"))
                {
                    using (var currActivity = unityClass.GetStatic<AndroidJavaObject>("currentActivity"))
                    {
                        using (var windowManager = currActivity.Call<AndroidJavaObject>("getWindowManager"))
                        {
                            using (var display = windowManager.Call<AndroidJavaObject>("getDefaultDisplay"))
                            {
                                // getMetrics fills the passed DisplayMetrics in place, which is
                                // why densityDpi is read from it afterwards.
                                display.Call("getMetrics", displayMetrics);

                                var densityDpi = displayMetrics.Get<int>("densityDpi");
                                return densityDpi;
                            }
                        }
                    }
                }
            }
        }
    }

    public void onDeeplink(string url)
    {
        // OnGUI shows this text on its next pass.
        GUI_message = "OnClick url:" + url;
    }

    /// <summary>
    /// 解析URL字串
    /// </summary>
    /// <param name="url"></param>
    /// <returns></returns>
    public static Dictionary<string, string> ParseUrl(string url)
    {
        var result = new Dictionary<string, string>();

        // A malformed url makes the Uri constructor throw rather than return an empty result.
        var uri = new Uri(url);

        // Query keeps its leading '?' and escaped form, so values are not URL-decoded. The
        // deep-link field's query "system_id=5&mission=123456" yields system_id→5 and
        // mission→123456. An empty query splits into one empty piece and yields an empty
        // dictionary.
        var param = uri.Query.Replace("?", string.Empty).Split('&');

        foreach (var keyvalue in param)
        {
            var _keyvalue = keyvalue.Split('=');

            // Pieces are taken in pairs. A lone "a" adds nothing, and "a=b=c" adds only a→b.
            for (int i = 0; i + 1 < _keyvalue.Length; i += 2)
            {
                // Add throws if a key repeats, such as "a=1&a=2".
                result.Add(_keyvalue[i], _keyvalue[i + 1]);
            }
        }

        return result;
    }
}
