/*
 * Fetches the server's node list into DestList when NodeMd5 is set and IsNeedUpdate holds. It
 * passes control on in every case except an error recorded before it started.
 */
using UnityEngine;
using System.Collections;

public class RequestNodeList : TordaRixUpdatesTask
{
    public RequestNodeList(TordaRixUpdatesTask iNextTask) : base(iNextTask) { }

    protected override void Work()
    {
        if (!string.IsNullOrEmpty(TordaRixUpdatesData.Instance.Error))
        {
            Stop();
            return;
        }

        // RequestNodeMd5 clears NodeMd5 to empty on failure, so this request is skipped after a
        // bad MD5 reply.
        if(TordaRixUpdatesData.Instance.NodeMd5 != string.Empty && TordaRixUpdatesData.Instance.IsNeedUpdate)
        {
            TeldatiaHttpHelper httpHelper = TordaRixUpdatesConfig.Instance.GetURLofNode();
            System.Action response = delegate()
            {
                string error = string.Empty;

                oldDebug.Log("RequestNodeList: " + httpHelper.text);

                if (httpHelper.text == string.Empty)
                {
                    error = string.Format("Request the NodeList(NodeID:{0},{1}) fail.", TordaRixUpdatesData.Instance.NodeId, TordaRixUpdatesData.Instance.NodeType);
                }
                else
                {
                    System.Collections.Hashtable destList = MiniJSON.jsonDecode(httpHelper.text) as System.Collections.Hashtable;
                    // A reply that is not a JSON object fails the same way as an empty one, and
                    // DestList keeps its previous value.
                    if (destList == null)
                    {
                        error = string.Format("Request the NodeList(NodeID:{0},{1}) fail.", TordaRixUpdatesData.Instance.NodeId, TordaRixUpdatesData.Instance.NodeType);
                    }
                    else
                    {
                        TordaRixUpdatesData.Instance.DestList = destList;
                    }
                }

                if (error != string.Empty)
                {
                    TordaRixUpdatesData.Instance.AddError(error);
                    oldDebug.LogWarning(error);
                }
                // Called on failure as well, after the error has been recorded through AddError.
                NextTask();
            };
            httpHelper.Send(response);
        }
        else
        {
            NextTask();
        }
    }
}
