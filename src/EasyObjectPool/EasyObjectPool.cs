// Stand-in for the Easy Object Pool plugin (MarchingBytes.EasyObjectPool): pools of inactive copies of a prefab,
// kept under this object. It lives in the game because it builds on the game's PoolInfo and PoolObject.
using System.Collections.Generic;
using UnityEngine;

namespace MarchingBytes
{
    public class EasyObjectPool : MonoBehaviour
    {
        public List<PoolInfo> poolInfo = new List<PoolInfo>();

        readonly Dictionary<string, Stack<GameObject>> pools = new Dictionary<string, Stack<GameObject>>();

        /// <summary>Adds a growing pool named after the prefab; a second call with the same name does nothing.</summary>
        public void InitPools(GameObject prefab)
        {
            if (pools.ContainsKey(prefab.name))
                return;
            poolInfo.Add(new PoolInfo { poolName = prefab.name, prefab = prefab, poolSize = 0, fixedSize = false });
            pools.Add(prefab.name, new Stack<GameObject>());
        }

        /// <summary>An active object from the named pool (a new copy when the pool is empty); null for an unknown pool.</summary>
        public GameObject GetObjectFromPool(string poolName)
        {
            Stack<GameObject> pool;
            if (!pools.TryGetValue(poolName, out pool))
            {
                Debug.LogWarning("No pool named " + poolName);
                return null;
            }
            GameObject go;
            if (pool.Count > 0)
            {
                go = pool.Pop();
            }
            else
            {
                PoolInfo info = poolInfo.Find(p => p.poolName == poolName);
                go = Instantiate(info.prefab);
                go.name = poolName;
                PoolObject marker = go.GetComponent<PoolObject>();
                if (marker == null)
                    marker = go.AddComponent<PoolObject>();
                marker.poolName = poolName;
            }
            go.GetComponent<PoolObject>().isPooled = false;
            go.SetActive(true);
            return go;
        }

        /// <summary>Deactivates the object and keeps it under this object for reuse.</summary>
        public void ReturnObjectToPool(GameObject go)
        {
            PoolObject marker = go.GetComponent<PoolObject>();
            Stack<GameObject> pool;
            if (marker == null || !pools.TryGetValue(marker.poolName, out pool))
            {
                Debug.LogWarning(go.name + " was not taken from this pool");
                return;
            }
            if (marker.isPooled)
                return;
            marker.isPooled = true;
            go.SetActive(false);
            go.transform.SetParent(transform, false);
            pool.Push(go);
        }
    }
}
