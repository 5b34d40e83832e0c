/*
 * Asks the server for the node's status, list MD5 and URL roots, and stores them for later tasks.
 * A reply counts only when it is a JSON object with a status key, the status is On, and the MD5
 * and both roots are non-empty. Any other outcome records an error and clears NodeMd5 and
 * FileUrlRoot. Control passes to the next task either way, unless an earlier error stopped this
 * one.
 */
using UnityEngine;

public class RequestNodeMd5 : TordaRixUpdatesTask
{
    public RequestNodeMd5(TordaRixUpdatesTask iNextTask) : base(iNextTask) { }

    protected override void Work()
    {
        if (!string.IsNullOrEmpty(TordaRixUpdatesData.Instance.Error))
        {
            Stop();
            return;
        }

        TeldatiaHttpHelper httpHelper = TordaRixUpdatesConfig.Instance.PostRequestNodeMd5AndFileUrlRoot();
        System.Action response = delegate()
        {
            string error = string.Empty;
            if (httpHelper.text == string.Empty)
            {
                error = FormatNodeMd5Msg("Request NodeMd5(NodeID:{0},{1}) fail.");
            }
            else
            {
                oldDebug.Log("RequestNodeMd5: " + httpHelper.text);
                System.Collections.Hashtable nodeObject = MiniJSON.jsonDecode(httpHelper.text) as System.Collections.Hashtable;

                // The status key is checked first because the status alone decides whether the
                // other fields are read.
                if (nodeObject == null || !nodeObject.ContainsKey(TordaRixUpdatesConfig.Instance.JSON_NODE_STATUS))
                {
                    oldDebug.LogError("MD5 Analysis Fail!!");
                    error = "MD5 Analysis Fail!!";
                }
                else
                {
                    string nodeStatus = nodeObject[TordaRixUpdatesConfig.Instance.JSON_NODE_STATUS] as string;
                    TordaRixUpdatesData.Instance.NodeStatus = TordaRixUpdatesData.Instance.FormatNodeStatus(nodeStatus);

                    if (TordaRixUpdatesData.Instance.NodeStatus == TordaRixUpdatesData.eNodeStatus.On)
                    {
                        TordaRixUpdatesData.Instance.NodeMd5 = nodeObject[TordaRixUpdatesConfig.Instance.JSON_NODE_MD5] as string;
                        TordaRixUpdatesData.Instance.NodeUrlRoot = nodeObject[TordaRixUpdatesConfig.Instance.JSON_NODE_URL_ROOT] as string;
                        TordaRixUpdatesData.Instance.FileUrlRoot = nodeObject[TordaRixUpdatesConfig.Instance.JSON_FILE_URL_ROOT] as string;

                        // All three must be non-null and non-empty; the as casts turn a missing
                        // key or a non-string value into null.
                        if (string.IsNullOrEmpty(TordaRixUpdatesData.Instance.NodeMd5) ||
                            string.IsNullOrEmpty(TordaRixUpdatesData.Instance.NodeUrlRoot) ||
                            string.IsNullOrEmpty(TordaRixUpdatesData.Instance.FileUrlRoot))
                        {
                            error = FormatNodeMd5Msg("Response of request NodeMd5(NodeID:{0},{1}) is illegal.");
                        }
                    }
                    else
                    {
                        error = FormatNodeMd5Msg("NodeStatus in request NodeMd5(NodeID:{0},{1}) is disable.");
                    }
                }
            }
            if (error != string.Empty)
            {
                TordaRixUpdatesData.Instance.AddError(error);
                oldDebug.LogWarning(error);
                // An empty NodeMd5 makes RequestNodeList and WriteNodeListAndMd5 skip their work.
                TordaRixUpdatesData.Instance.NodeMd5 = string.Empty;
                TordaRixUpdatesData.Instance.FileUrlRoot = string.Empty;
            }
            NextTask();
        };
        httpHelper.Send(response);
    }

    /// <summary>
    /// Fills {0} with NodeId and {1} with NodeType, so each message names the node.
    /// </summary>
    private string FormatNodeMd5Msg(string iMessage)
    {
        return string.Format(iMessage, TordaRixUpdatesData.Instance.NodeId, TordaRixUpdatesData.Instance.NodeType);
    }
}
