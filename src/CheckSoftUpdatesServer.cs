/*
 * Resolves the host name of the node-MD5 service root and logs its first DNS address, then hands
 * control to the next task. A DNS failure is logged nowhere and does not stop the chain. Finish
 * sends "Network error" to the OnUpdateFinish handler.
 */
using UnityEngine;
using System.Collections;

// Check Teldatia soft_updates server.
public class CheckSoftUpdatesServer : TordaRixUpdatesTask {

	public CheckSoftUpdatesServer(TordaRixUpdatesTask iNextTask)
		:base(iNextTask)
	{
	}

	//-- Override
	protected override void Work()
	{
        TeldatiaThread.Start(CheckTeldatiaServer());
	}

	private IEnumerator CheckTeldatiaServer()
	{
		// GetHostName
		string _Host = GetHostName (TordaRixUpdatesConfig.Instance.JSON_NODE_MD5_URL_ROOT);
		oldDebug.Log("GetHostName(TordaRixUpdatesConfig.Instance.JSON_NODE_MD5_URL_ROOT) : " + GetHostName(TordaRixUpdatesConfig.Instance.JSON_NODE_MD5_URL_ROOT));

		// Resolve host
		try {
			// Any exception here, such as an unresolvable host or an empty address list, is
			// swallowed, so the chain always goes on.
			oldDebug.Log("Dns.GetHostEntry(_Host).AddressList[0].ToString() : " + System.Net.Dns.GetHostEntry(_Host).AddressList[0].ToString());
		} catch {
		}

		yield return null;

		NextTask ();
	}

	//-- Override
	protected override void Finish()
	{
		if (OnUpdateFinish != null) {
			OnUpdateFinish (new object[]{ "Network error" });
		}
	}

	private string GetHostName(string iURL)
	{
		iURL = iURL.Replace ("//", "/");
		string[] _strArray = iURL.Split (new char[]{ '/' });
		return _strArray [1];
	}
}
