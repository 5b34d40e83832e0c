/*
 * Runs a skill showcase for the player team: ShowOff takes the player actor at the given index,
 * stores it and moves it to the "ActiveSkill" layer, then shows ShowOffCamera. Show2D needs
 * ShowOff to have set mActor first; it points the overlay canvas at ShowOff2DCamera, fills job
 * title, name and active skill name from role data and shows the overlay. BackToDef hides both
 * cameras and returns every player actor to the "Actor" layer.
 */
using UnityEngine;using System.Collections;
using UnityEngine.UI;

/// <summary>
/// ShowOffCamera is enabled even when the index is out of range, and BackToDef leaves ShowOff2D
/// shown and mActor set.
/// </summary>
public class IAnimationEventForTurtoise : MonoBehaviour
{public Camera ShowOffCamera;public Camera ShowOff2DCamera;public GameObject ShowOff2D;public Text JobTitle,Name,SkillName;Actor mActor;void ShowOff(int iNum){Actor[] Actors = Singleton<ActorController>.Ins.GetActorsByTeamType(eBattleTeam.T_Player);if (0 <= iNum && iNum < Actors.Length){for (int i = 0; i < Actors.Length; i++){if (i == iNum){if (Actors[i] != null){mActor = Actors[i];Actors[i].ChangeGameObjToLayer(SkillEnum.eSkillType.none, "ActiveSkill");}else{continue;}}}}if (ShowOffCamera != null){ShowOffCamera.gameObject.SetActive(true);ShowOffCamera.enabled = true;
        }
    }void Show2D(){if(ShowOff2D != null && mActor != null){Canvas mCanvas = ShowOff2D.GetComponent<Canvas>();if(mCanvas != null){mCanvas.worldCamera = ShowOff2DCamera;if(ShowOff2DCamera != null){ShowOff2DCamera.gameObject.SetActive(true);ShowOff2DCamera.enabled = true;}var RoleData = RPSUtility.Convert.ToRoleData(mActor.memberData.RoleMainID);if(RoleData != null){if (JobTitle != null){JobTitle.text = RoleData.qualityTitle;}if (Name != null){Name.text = RoleData.info.name;}if (SkillName != null){SkillName.text = mActor.GetSkill(SkillEnum.eSkillType.active).SkillData.skillName;}}ShowOff2D.gameObject.SetActive(true);}}}void BackToDef(){if (ShowOffCamera != null){ShowOffCamera.gameObject.SetActive(false);ShowOffCamera.enabled = false;}if (ShowOff2DCamera != null){ShowOff2DCamera.gameObject.SetActive(false);ShowOff2DCamera.enabled = false;}Actor[] Actors = Singleton<ActorController>.Ins.GetActorsByTeamType(eBattleTeam.T_Player);for (int i = 0; i < Actors.Length; i++){if (Actors[i] != null){Actors[i].ChangeGameObjToLayer(SkillEnum.eSkillType.none, "Actor");}}}
}
