/*
 * Builds a character CG display in two loads. CreateCG loads the root prefab named by the role's
 * InfoSetting and attaches it to the given parent with AddChild. SetCG then hides every child of
 * that root, shows the one named for the CG type, and loads the CG prefab under it. Each load
 * reports through an AssetCreatorModule callback, and a null result ends the chain without any
 * message.
 */
using UnityEngine;

public class Global_CG_Create : MonoBehaviour
{
    public void CreateCG(RoleMain iRoleMain, eCGType iCGType, GameObject iCGRootParent)
    {
        var _cgID = iRoleMain.InfoSetting.cg_assetId;
        var _cgRootID = iRoleMain.InfoSetting.cgRoot_AssetId;

        Singleton<AssetCreatorModule>.Ins.LoadAndCreatePrefab(_cgRootID,
              delegate (GameObject icgRootGo)
              {
                  if (icgRootGo != null)
                  {
                      icgRootGo.AddChild(iCGRootParent);
                      SetCG(_cgID, GetCGObjectName(iCGType), icgRootGo);
                  }
              }
              );
    }


    /// <summary>
    /// Types other than Active, Awake, Hero and Gift keep the "Hero" default.
    /// </summary>
    private string GetCGObjectName(eCGType iCGType)
    {
        string _iObjectName = "Hero";
        if (iCGType == eCGType.Active)
        {
            _iObjectName = "Active";
        }
        if (iCGType == eCGType.Awake)
        {
            _iObjectName = "Awake";
        }
        if (iCGType == eCGType.Hero)
        {
            _iObjectName = "Hero";
        }
        if (iCGType == eCGType.Gift)
        {
            _iObjectName = "Gift";
        }
        return _iObjectName;
    }

    private void SetCG(string iCGid, string iCGobName, GameObject icgRootGo)
    {
        for (int i = 0; i < icgRootGo.transform.childCount; i++)
        {
            GameObject _childGo = icgRootGo.transform.GetChild(i).gameObject;
            _childGo.SetActive(false);
        }

        // Transform.Find with a plain name searches only direct children, so the root prefab needs
        // a child with exactly this name for .gameObject to succeed.
        GameObject _cgObject = icgRootGo.transform.Find(iCGobName).gameObject;
        _cgObject.SetActive(true);
        Singleton<AssetCreatorModule>.Ins.LoadAndCreatePrefab(iCGid,
                delegate (GameObject icgGo)
                {
                    if (icgGo != null)
                    {
                        icgGo.AddChild(_cgObject);
                    }
                });
    }
}
