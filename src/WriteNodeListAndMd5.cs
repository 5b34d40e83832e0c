/*
 * Saves DestList as the local node list and then saves the node MD5, but only when NodeMd5 is
 * non-empty and an update is needed. An earlier recorded error stops the chain instead.
 */
using UnityEngine;

public class WriteNodeListAndMd5 : TordaRixUpdatesTask
{
    public WriteNodeListAndMd5(TordaRixUpdatesTask iNextTask) : base(iNextTask) { }

    protected override void Work()
    {
        if (!string.IsNullOrEmpty(TordaRixUpdatesData.Instance.Error))
        {
            Stop();
            return;
        }

        if (TordaRixUpdatesData.Instance.NodeMd5 != string.Empty && TordaRixUpdatesData.Instance.IsNeedUpdate)
        {
            SoftUpdatesWriter writer = new SoftUpdatesWriter();
            writer.WriteToFile(TordaRixUpdatesConfig.Instance.MergeLocalListPath(), MiniJSON.jsonEncode(TordaRixUpdatesData.Instance.DestList));

            TordaRixUpdatesData.Instance.SaveNodeMd5();
        }
        NextTask();
    }
}
