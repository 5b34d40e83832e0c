/*
 * Builds a skill's attack-type badge by rebuilding its children from an AttackType container
 * prefab and filling up to three slots with icon prefabs loaded by name. AddAttackPrefab clears
 * the old children and loads the container. ChangeSkillUsageTypePicture then requests every icon
 * and collects the results in two parallel lists until all have arrived. AddChildIcon moves them
 * into Pic1, Pic2 and Pic3, attaches long-press tips, and tells the container's Animator how many
 * slots are filled. The caller's callback gets the container, or null when there are no names, and
 * isReady lets OnEnable restore the animation later.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using eGameText;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 攻擊類型資訊
/// </summary>
public class AttackTypeController : UIViewBase {

    /// <summary>
    /// Count of icon names asked for in the last AddAttackPrefab call; OnEnable writes it back into
    /// the Animator's Num parameter.
    /// </summary>
    private int m_needLoadIconNum;
    /// <summary>
    /// Loaded icons in the order their load callbacks fire, kept index for index with
    /// m_iconNameList; AddChildIcon consumes both from the front.
    /// </summary>
    List<GameObject> m_smallPicList = new List<GameObject>();
    List<string> m_iconNameList = new List<string>();
    /// <summary>
    /// The instantiated AttackType container that owns the Pic1 to Pic3 slots and the Animator.
    /// </summary>
    private GameObject m_AttackTypeGo;


    /// <summary>
    /// False while a rebuild is running and true once icons are placed, so OnEnable only touches a
    /// finished container.
    /// </summary>
    private bool isReady = false;
    public void AddAttackPrefab( Skill iSkill, Action<GameObject> iCallback ) {
        List<string> iUsageIconNameList = RPSUtility.Logic.GetSkillUsageIconName( iSkill );
        AddAttackPrefab( iUsageIconNameList, iCallback );
    }

    public void AddAttackPrefab(List<string> iUsageIconNameList,Action<GameObject> iCallback) {

        isReady = false;
        // Destroy takes effect at the end of the frame, so the child is detached first to keep the
        // old container from sitting beside the new one meanwhile.
        foreach(Transform item in transform) {
            item.SetParent(null);
            Destroy(item.gameObject);
        }

        ClearGetGOFindedCache();

        m_needLoadIconNum = iUsageIconNameList.Count;

        // With no names nothing is loaded: the callback gets null and isReady stays false, so
        // OnEnable does nothing.
        if(m_needLoadIconNum == 0) {
            if(iCallback != null)
                iCallback(null);
            return;
        }


        Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab(
         "AttackType"
          , ( GameObject go ) => {

          if(gameObject == null) {
              Destroy(go);
          }
          m_AttackTypeGo = go;
                Utility.AddChild_OnlyMe(m_AttackTypeGo, gameObject );

          // Icons are requested only after the container exists, because AddChildIcon places them
          // into its Pic slots.
          ChangeSkillUsageTypePicture( iUsageIconNameList
                                        , ()=>{
                                        if(m_AttackTypeGo == null) {
                                            foreach(GameObject item in m_smallPicList) {
                                                Destroy(item.gameObject);
                                            }
                                        }
                                        if(iCallback != null)
                                            iCallback( m_AttackTypeGo );

                                        isReady = true;
                                        } );
        }, false
        );



    }

    private void OnEnable() {
        if(isReady && m_AttackTypeGo) {
            m_AttackTypeGo.SetActive(true);
            // Sets Num again on enable, since the Animator's parameters can return to defaults
            // while the object is disabled.
            m_AttackTypeGo.GetComponent<Animator>().SetInteger("Num", m_needLoadIconNum);
        }
    }

    private void ChangeSkillUsageTypePicture(List<string> iUsageIconNameList,  Action iCallback ) {

        m_smallPicList = new List<GameObject>();
        m_iconNameList = new List<string>();

        int _needLoadIconCount = iUsageIconNameList.Count;

        if( _needLoadIconCount == 0) {
            if(iCallback!=null)
                iCallback();
            return;
        }


        for(int i = 0; i < iUsageIconNameList.Count;i++) {

            // Each request carries its own name as the custom object, so the callback knows which
            // name a returned object belongs to even if loads finish out of order.
            Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab_withCustomObj<string>(
               iUsageIconNameList[i],
               iUsageIconNameList[i]
              , ( GameObject iGetObj, string iOrgCustomStr ) => {
                  // A result is kept only while this component exists and its name is in this
                  // call's list; otherwise it is destroyed. With names [A, B] the count is 2, so
                  // the second kept arrival calls AddChildIcon.
                  if( gameObject != null && iUsageIconNameList.Contains(iOrgCustomStr)) {
                      if( m_smallPicList.Count < _needLoadIconCount ) {
                          m_smallPicList.Add( iGetObj );
                          m_iconNameList.Add( iOrgCustomStr );
                      }
                      if( m_smallPicList.Count == _needLoadIconCount ) {
                          AddChildIcon(iCallback);
                      }
                  } else {
                      Destroy( iGetObj );
                  }
              }, false
              );
        }

    }

    /// <summary>
    /// Fills Pic1, Pic2, Pic3 in list order and clears any slot left empty. With two icons, Pic1
    /// and Pic2 are filled, Pic3 is cleared and Num becomes 2; icons past the third stay unplaced.
    /// </summary>
    private void AddChildIcon( Action iiCallback ) {
        if(m_AttackTypeGo == null) {
            return;
        }

        int tCount = 0;

        if( m_smallPicList.Count > 0 ) {
            Utility.AddChild_OnlyMe( m_smallPicList[0], GetGO("Pic1") );
            // Raycast target is enabled so the long-press tip can receive touches on the icon.
            m_smallPicList[0].GetComponent<Image>().raycastTarget = true;
            m_smallPicList[0].GetorAddComponent<Global_MainUI_LongPress_Tip>().SetData_ForTextTipOnly(convertStrToDisc( m_iconNameList[0]),0);
            m_iconNameList.RemoveAt( 0 );
            m_smallPicList.RemoveAt( 0 );
            tCount++;
        } else {
            ClearChild( GetGO("Pic1" ) );
        }
        
        if( m_smallPicList.Count > 0 ) {
            Utility.AddChild_OnlyMe( m_smallPicList[0], GetGO("Pic2") );
            m_smallPicList[0].GetComponent<Image>().raycastTarget = true;
            m_smallPicList[0].GetorAddComponent<Global_MainUI_LongPress_Tip>().SetData_ForTextTipOnly(convertStrToDisc( m_iconNameList[0]),0);
            m_iconNameList.RemoveAt( 0 );
            m_smallPicList.RemoveAt( 0 );
            tCount++;
        } else {
            ClearChild( GetGO("Pic2" ) );
        }

         if( m_smallPicList.Count > 0 ) {
            Utility.AddChild_OnlyMe( m_smallPicList[0], GetGO("Pic3") );
            m_smallPicList[0].GetComponent<Image>().raycastTarget = true;
            m_smallPicList[0].GetorAddComponent<Global_MainUI_LongPress_Tip>().SetData_ForTextTipOnly(convertStrToDisc( m_iconNameList[0]),0);
            m_iconNameList.RemoveAt( 0 );
            m_smallPicList.RemoveAt( 0 );
            tCount++;
        } else {
            ClearChild( GetGO("Pic3" ) );
        }

        m_AttackTypeGo.SetActive(true);
        m_AttackTypeGo.GetComponent<Animator>().SetInteger("Num", tCount);

        if(iiCallback!=null)
            iiCallback();

    }

        
    private void ClearChild(GameObject iGo) {
        GameObject iContainer = iGo;
        // Because Destroy is deferred, childCount does not shrink during the loop and every index
        // stays valid.
        for( int i = 0;i < iContainer.transform.childCount; i++) {
            GameObject.Destroy( iContainer.transform.GetChild(i).gameObject );
        }
    }



    /// <summary>
    /// The file name must match a SkillTip enum member exactly; otherwise Enum.Parse throws, an
    /// error is logged, and the tip text is empty.
    /// </summary>
    private string convertStrToDisc( string iFileName ) {
        try
        {
            return GetGameText(Enum.Parse(typeof(eGameText.UIPhrase.SkillTip), iFileName));
        }
        catch
        {
            Debug.LogError("技能tip檔案名稱，不存在對應Excel列舉名稱，fileName：" + iFileName);
            return string.Empty;
        }
    }
}
