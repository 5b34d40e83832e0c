/*
 * Builds the download and delete sets by comparing the latest node list (DestList) with the local
 * one (CurrentList). Both are Hashtables keyed by file path, and each value is an ArrayList
 * holding a size at index 0 and a comparison string at index 1. With no local list, every valid
 * remote entry is downloaded. Otherwise a local key is deleted when the remote list lacks it, and
 * a remote key is downloaded when it is new or its index-1 string differs. The results go into the
 * shared data only when non-empty, so they otherwise stay null. An error already recorded stops
 * the chain.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CompareFileMd5 : TordaRixUpdatesTask {

	public CompareFileMd5(TordaRixUpdatesTask iNextTask)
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

		if (TordaRixUpdatesData.Instance.DestList != null) {
			
			// Record

			Dictionary<string,uint> _newFileData = new Dictionary<string, uint> ();
			List<string> _deleteFileData = new List<string> ();

			// First load or no local file, no need compare.
			if (TordaRixUpdatesData.Instance.CurrentList == null) {
				// The loop runs over a copy of the entries, so removing a bad key from the
				// Hashtable inside the loop does not break the enumeration.
				foreach (DictionaryEntry _data in new ArrayList(TordaRixUpdatesData.Instance.DestList)) {

					if (string.IsNullOrEmpty ((_data.Key as string))) {
						oldDebug.LogWarning(string.Format("There is a illegal key({0}) in latest NodeList.", _data.Key));
						TordaRixUpdatesData.Instance.DestList.Remove(_data.Key);
						continue;
					}

					if (_newFileData.ContainsKey ((string)_data.Key)) {
						oldDebug.LogWarning(string.Format("There is a same key({0}) in latest NodeList.", _data.Key));
						continue;
					}

					// Element 0 must be a boxed double, as JSON numbers are parsed, or the
					// unboxing cast throws. A value that is not an ArrayList counts as size 0.
					uint _fileSize = _data.Value is ArrayList ? (uint)(double)(_data.Value as ArrayList)[0] : 0;
					_newFileData.Add ((string)_data.Key, _fileSize);
				}
			}
			else
			{
				// Find new files which are no local at now, and delete old files which are no longer used.
				foreach (DictionaryEntry _data in new ArrayList(TordaRixUpdatesData.Instance.CurrentList)) {

					if (string.IsNullOrEmpty ((_data.Key as string))) {
						oldDebug.LogWarning(string.Format("There is a illegal key({0}) in current NodeList.", _data.Key));
						TordaRixUpdatesData.Instance.CurrentList.Remove(_data.Key);
						continue;
					}

					if (_deleteFileData.Contains ((string)_data.Key)) {
						oldDebug.LogWarning(string.Format("There is a same key({0}) in current NodeList.", _data.Key));
						continue;
					}

					// Every valid local key starts as a delete candidate. The pass over the latest
					// list removes the ones that still exist remotely.
					_deleteFileData.Add((string)_data.Key);
				}

				foreach (DictionaryEntry _data in new ArrayList(TordaRixUpdatesData.Instance.DestList)) {

					if (string.IsNullOrEmpty ((_data.Key as string))) {
						oldDebug.LogWarning(string.Format("There is a illegal key({0}) in latest NodeList.", _data.Key));
						TordaRixUpdatesData.Instance.DestList.Remove(_data.Key);
						continue;
					}

					if (_newFileData.ContainsKey ((string)_data.Key)) {
						oldDebug.LogWarning(string.Format("There is a same key({0}) in latest NodeList.", _data.Key));
						continue;
					}

					if (_deleteFileData.Contains ((string)_data.Key)) {

						// Dropping the key here keeps a file that is still listed, even when it is
						// re-downloaded below because it changed.
						_deleteFileData.Remove ((string)_data.Key);

						// Equal index-1 strings mean the file is unchanged, so it is neither
						// downloaded nor deleted. A different string falls through and queues a
						// download.
						if ((string)(TordaRixUpdatesData.Instance.CurrentList[_data.Key] as ArrayList)[1] == (string)(_data.Value as ArrayList)[1]) {

							continue;
						}
					}

					uint _fileSize = _data.Value is ArrayList ? (uint)(double)(_data.Value as ArrayList)[0] : 0;
					_newFileData.Add ((string)_data.Key, _fileSize);
				}
			}

			// Record
			if (_newFileData.Count > 0) {

				// Leaving the property untouched when there is nothing to download keeps it null,
				// which later steps test for.
				TordaRixUpdatesData.Instance.DownloadList = _newFileData;
			}
			if (_deleteFileData.Count > 0) {

				TordaRixUpdatesData.Instance.DeleteList = _deleteFileData;
			}
		}

		NextTask ();
	}
}
