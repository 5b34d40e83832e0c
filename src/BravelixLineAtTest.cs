/*
 * Sends a single form-encoded POST with a "message" field to the LINE Notify API when the
 * component starts, adding a bearer Authorization header, and waits for the reply without reading
 * it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public class BravelixLineAtTest : MonoBehaviour
{
    private void Start()
    {
        StartCoroutine(HttpPostt());
    }

    private IEnumerator HttpPostt()
    {
        WWWForm form = new WWWForm();
        form.AddField("message", "Client Test");
        Dictionary<string, string> headers = form.headers;
        byte[] rawData = form.data;
        string url = "https://notify-api.line.me/api/notify";
        headers["Authorization"] = "Bearer " + "YOUR_LINE_NOTIFY_TOKEN";
        WWW www = new WWW(url, rawData, headers);
        yield return www;
    }

}
