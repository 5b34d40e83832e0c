using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace TordaRixUpdateCore
{
    /// <summary>
    /// Update module that checks a list of remote nodes for pending content and applies them one
    /// after another; it reports readiness on Start.
    /// </summary>
    public class TordaRixUpdateModule_Old : DataModuleBase
    {
        public const string const_First_SoftUpdate_NODE_ID = "78";

        readonly NodeType mNodeType = NodeType.Regist;
        /// <summary>
        /// Node IDs to process; UpdateAllNode dequeues from a copy of this queue, so it stays
        /// filled for later updates.
        /// </summary>
        Queue<string> _UpdateQueue = new Queue<string>(new string[] { const_First_SoftUpdate_NODE_ID });
        public string CurrentVersion = "0.0.1 + eejrudwqer";
        int nodeNum = 0;
        bool isNeedDownStatus = false;
        uint preDownloadSize = 0;

        void Start()
        {
            if (InitComplete_OutCallBack != null)
                InitComplete_OutCallBack();
        }

        public override void OnDataModuleMessage(params object[] iObjects)
        {

        }

        public override void OnPrepareForGameRestart(Action iPrepareForDestroyEndCallBack)
        {

        }

        #region - 檢查版本 -
        public void IsNeedUpdate(string iNodeID, Action<bool, uint> iAction)
        {
            // Checks use NodeType.QA here, whereas the queued-node path uses mNodeType.
            StartCoroutine(CheckNeedDownload(iNodeID, NodeType.QA, iAction));
        }

        IEnumerator CheckNeedDownload(string iNodeID, NodeType iNodeType, Action<bool, uint> iAction)
        {
            TordaRixUpdates.Instance.IsNeedUpdate(iNodeID, iNodeType, iAction, 3, 30f);
            while (TordaRixUpdates.Instance.IsWorking)
                yield return null;
        }

        public void ReSetNodeNum()
        {
            nodeNum = 0;
        }
        /// <summary>
        /// Walks the queued nodes one at a time, adding each node's size to preDownloadSize and
        /// OR-ing its result into isNeedDownStatus, then hands both totals to _action after the
        /// last node. Both totals are reset when the walk starts at node 0, so call ReSetNodeNum
        /// before a second pass.
        /// </summary>
        public void IsNeedDownload(Action<bool, uint> _action)
        {
            if (nodeNum == 0)
            {
                isNeedDownStatus = false;
                preDownloadSize = 0;
            }
            string[] tempNodes = _UpdateQueue.ToArray();
            Action<bool, uint> callback = (iRes, iDownload) =>
            {
                if (iRes == true)
                {
                    isNeedDownStatus = iRes;
                }
                // nodeNum has already been incremented by the coroutine, so this compares the next
                // index. With three nodes, every size is added and the third reply ends the walk.
                preDownloadSize += iDownload;
                if (nodeNum < tempNodes.Length)
                {
                    IsNeedDownload(_action);
                }
                else
                {
                    _action(isNeedDownStatus, preDownloadSize);
                }
            };
            // An empty queue makes tempNodes[0] throw here.
            StartCoroutine(CheckNeedDownload(callback, tempNodes[nodeNum]));
        }

        IEnumerator CheckNeedDownload(Action<bool, uint> _action, string nodeID)
        {
            TordaRixUpdates.Instance.IsNeedUpdate(nodeID, mNodeType, _action, 3, 30f);
            // Incremented right after the request is issued, before any reply, so the callback
            // sees the index of the next node.
            nodeNum++;
            while (TordaRixUpdates.Instance.IsWorking)
                yield return null;
        }
        #endregion

        #region - 軟體更新 -
        public void UpdateAllNode(Action<bool> iUserResponse)
        {
            UpdateAllNode(iUserResponse, new Queue<string>(_UpdateQueue));
        }

        /// <summary>
        /// Recurses through the given queue node by node; each step starts only after the previous
        /// node's callback, so updates never overlap.
        /// </summary>
        void UpdateAllNode(Action<bool> iUserResponse, Queue<string> iNodeList)
        {
            string _NodeName = iNodeList.Dequeue();

            Action<bool> callback = (iRes) =>
            {
                if (iRes)
                {
                    oldDebug.Log(string.Format("節點:{0} 更新完成", _NodeName));
                }
                else
                {
                    oldDebug.LogWarning(string.Format("節點:{0} 更新失敗", _NodeName));
                }

                // Only the result of the last node reaches iUserResponse; earlier failures are
                // logged and the walk continues.
                if (iNodeList.Count == 0)
                {
                    //最後一個結束了。
                    if (iUserResponse != null)
                        iUserResponse(iRes);
                }
                else
                {
                    //繼續更新
                    UpdateAllNode(iUserResponse, iNodeList);
                }
            };

            StartCoroutine(UpdateNode(callback, _NodeName, mNodeType));
        }

        IEnumerator UpdateNode(Action<bool> iResponse, string iNodeName, NodeType iNodeType)
        {
            TordaRixUpdates.Instance.UpdateNode(iNodeName, iNodeType, 3, 30f);
            // Polls the shared service until it is idle, then reads IsSuccess, which refers to the
            // most recent request.
            while (TordaRixUpdates.Instance.IsWorking)
                yield return null;

            if (iResponse != null)
                iResponse(TordaRixUpdates.Instance.IsSuccess);
        }
        #endregion
    }

}
