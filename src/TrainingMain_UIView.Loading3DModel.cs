/*
 * Holds a fixed root object, the model instance most recently created under it, and the asset ID
 * used to load that model.
 */
using UnityEngine;

public partial class TrainingMain_UIView : MainUIBase
{
    private class Loading3DModel
    {
        public Loading3DModel(GameObject iRoot)
        {
            m_root = iRoot;
        }

        public void SetInstantiateObj(GameObject iInstantiateObj)
        {
            m_instantiateObj = iInstantiateObj;
        }

        public GameObject GetInstantiateObj()
        {
            return m_instantiateObj;
        }

        public GameObject GetRootObj()
        {
            return m_root;
        }

        public string AssetID { get;set;}

        #region Execute change by Manual setting
        GameObject m_root;
        GameObject m_instantiateObj;
        #endregion
    }
}
