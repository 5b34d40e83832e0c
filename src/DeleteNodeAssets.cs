/*
 * Deletes each file named in DeleteList from the local asset folder, then continues the chain. A
 * failure on one file only logs a warning, so the other deletions still run. An error already
 * recorded stops the chain before any deletion.
 */
using UnityEngine;

public class DeleteNodeAssets : TordaRixUpdatesTask {

	public DeleteNodeAssets(TordaRixUpdatesTask iNextTask)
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

		if (TordaRixUpdatesData.Instance.DeleteList != null && TordaRixUpdatesData.Instance.DeleteList.Count > 0) {

			// Delete
			oldDebug.Log("Has delete assets.");

			foreach (string _fileName in TordaRixUpdatesData.Instance.DeleteList) {

                try
                {
					// MergeLocalFilePath throws for a path that leaves the asset folder. The catch
					// turns that, like any delete error, into a warning.
					new SoftUpdatesWriter().DeleteFile(TordaRixUpdatesConfig.MergeLocalFilePath(_fileName));
                }
                catch
                {
                    oldDebug.LogWarning(string.Format("Delete {0} fail.", _fileName));
                }
			}
		}

		NextTask ();
	}
}
