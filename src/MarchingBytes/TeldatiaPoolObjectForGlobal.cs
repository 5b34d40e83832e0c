/*
 * MonoBehaviour holding only a pool name and a pooled-state flag.
 */
using UnityEngine;

namespace MarchingBytes {
	public class TeldatiaPoolObjectForGlobal : MonoBehaviour {
		public string poolName;
		public bool isPooled;
	}
}
