/*
 * Fills CurrentList from the stored local node list when IsNeedUpdate is set, then passes control
 * to the next task. If an earlier task recorded an error, it stops the chain instead.
 */
using UnityEngine;

public class LoadLocalNodeList : TordaRixUpdatesTask
{
    public LoadLocalNodeList(TordaRixUpdatesTask iNextTask) : base(iNextTask) { }

    protected override void Work()
    {
        if (!string.IsNullOrEmpty(TordaRixUpdatesData.Instance.Error))
        {
            Stop();
            return;
        }

        if(TordaRixUpdatesData.Instance.IsNeedUpdate)
        {
            TeldatiaHttpHelper httpHelper = TordaRixUpdatesConfig.Instance.PostLoadLocalNodeList();
            System.Action response = delegate()
            {
                // An empty reply is only logged, not recorded as an error, so CurrentList keeps
                // its prior value and the chain goes on.
                if (httpHelper.text == string.Empty)
                {
                    oldDebug.Log(string.Format("Load the local NodeList(NodeID:{0}) fail.", TordaRixUpdatesData.Instance.NodeId));
                }
                else
                {
                    // A reply that is not a JSON object leaves CurrentList null through the as
                    // cast.
                    TordaRixUpdatesData.Instance.CurrentList = MiniJSON.jsonDecode(httpHelper.text) as System.Collections.Hashtable;
                }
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
