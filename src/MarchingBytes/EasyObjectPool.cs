/*
 * Serializable settings for a named prefab pool, plus a component carrying a pool name and pooled
 * flag.
 */
using System;
using UnityEngine;

namespace MarchingBytes
{
    [Serializable]
    public class PoolInfo
    {
        public string poolName;
        public GameObject prefab;
        public int poolSize;
        public bool fixedSize;
    }

    public class PoolObject : MonoBehaviour
    {
        public string poolName;
        public bool isPooled;
    }
}
