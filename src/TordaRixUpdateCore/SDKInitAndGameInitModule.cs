/*
 * Data module whose Start invokes InitComplete_OutCallBack when one is set; its message and
 * restart hooks do nothing.
 */
using System;
using UnityEngine;

namespace TordaRixUpdateCore
{
    public sealed class SDKInitAndGameInitModule : DataModuleBase
    {
        #region - Init -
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
        #endregion

    }

}
