/*
 * Decides whether the node needs updating by comparing the MD5 from the server with the one saved
 * locally. Only an exact match clears IsNeedUpdate. An empty server MD5, a missing local MD5 or a
 * mismatch leaves the flag as Init set it (true). An error already recorded stops the chain.
 */
using UnityEngine;

public class CompareNodeMd5 : TordaRixUpdatesTask {

	public CompareNodeMd5(TordaRixUpdatesTask iNextTask)
		:base(iNextTask)
	{
	}

	// Override
	protected override void Work()
	{
		// about error
		if (! string.IsNullOrEmpty (TordaRixUpdatesData.Instance.Error)) {

			Stop ();
			return;
		}

		// The NodeMd5 setter turns null into an empty string, so an empty string here means no MD5
		// was received.
		if (TordaRixUpdatesData.Instance.NodeMd5 != string.Empty) {
			
			if (TordaRixUpdatesData.Instance.HasLocalNodeMd5()) {
				
				if (TordaRixUpdatesData.Instance.NodeMd5 == TordaRixUpdatesData.Instance.GetNodeMd5 ())
				{
					TordaRixUpdatesData.Instance.IsNeedUpdate = false;
				}
				else {
					
					oldDebug.Log(FormatNodeMsg("The NodeID:{0}({1}) Has Latest Node Assets."));
				}
			}
			else {
				
				oldDebug.Log(FormatNodeMsg("The NodeID:{0}({1}) Has Latest Node Assets."));
			}
		}

		NextTask ();
	}

	private string FormatNodeMsg(string iMessage)
	{
		return string.Format (iMessage, TordaRixUpdatesData.Instance.NodeId, TordaRixUpdatesData.Instance.NodeType);
	}
}
