/*
 * Lays out the gacha result cards for a single draw or a ten draw and plays their reveal.
 * SetSingleDrawQuailty and SetTenDrawQuailty choose a root, fill each child slot with a card
 * prefab picked by rarity or quality, and call the given action once all async loads finish.
 * Entries marked fake get a second card built from their real rarity, and PlayFakeToRealityState
 * later plays the Awake animation on those slots one by one, calling back when done. The list, the
 * root and the sound index are shared state set by the last setup call, so the playback methods
 * act on that draw.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class GoddessCardsController : SubUIBase
{
    /// <summary>
    /// Pause before the first Awake animation, in seconds.
    /// </summary>
    private float m_waitTimeInitial = 0.2f;
    /// <summary>
    /// Pause after each card's Awake, including after the last one.
    /// </summary>
    private float m_waitTimePlayNextCard = 0.2f;
    /// <summary>
    /// Pause after the last card before the callback; with three fake cards the callback comes 0.2
    /// + 3 × 0.2 + 1 = 1.8 seconds after the start.
    /// </summary>
    private float m_waitTimeAwakeEnd = 1f;
    private List<BackGround> m_list_BackGround;
    private Transform m_root_One_Card;
    private Transform m_root_Ten_Card;
    private Transform m_root_Cardbackgroun;
    /// <summary>
    /// Counts prefab loads still pending; the creation-done action runs when it reaches zero.
    /// </summary>
    private int m_createCounter;
    private int m_idx_PlaySE_TurnOverCard;
    private void Awake()
    {
        m_root_One_Card = GetGO("One").transform;
        m_root_Ten_Card = GetGO("Ten").transform;
    }


    // --------------------------------------------
    public void SetSingleDrawQuailty(BackGround iBackGround, Action iCreateOverAction)
    {
        SetDrawQuailty(m_root_One_Card, new List<BackGround>(1) { iBackGround }, iCreateOverAction);
    }
    public void SetTenDrawQuailty(List<BackGround> iList_BackGround, Action iCreateOverAction)
    {
        SetDrawQuailty(m_root_Ten_Card, iList_BackGround, iCreateOverAction);
    }
    private void SetDrawQuailty(Transform iRoot_Cardbackgroun, List<BackGround> iList_BackGround, Action iCreateOverAction)
    {
        m_idx_PlaySE_TurnOverCard = 0;
        m_root_Cardbackgroun = iRoot_Cardbackgroun;
        m_list_BackGround = iList_BackGround;
        
        int list_BackGround_Count = iList_BackGround.Count;
        // One load per entry plus one extra per fake entry; ten entries with two fakes give 12,
        // matching the 12 CreateCardsPrefab calls.
        m_createCounter = list_BackGround_Count;
        for (int i = 0; i < list_BackGround_Count; i++)
        {
            if (iList_BackGround[i].IsFake())
            {
                m_createCounter++;
            }
        }
        int childCount = iRoot_Cardbackgroun.childCount;
        for (int i = 0; i < childCount; i++)
        {
            if (i < list_BackGround_Count)
            {
                OnSettingCardPrefab(iList_BackGround[i], iRoot_Cardbackgroun.GetChild(i), iCreateOverAction);
            }
        }
    }
    private void OnSettingCardPrefab(BackGround iBackGround, Transform iRootTrans, Action iCreateOverAction)
    {
        // Child 1 holds the real card and child 2 the fake one; any card already in a holder is
        // destroyed before the new one is added.
        Transform card_realityTrans = iRootTrans.GetChild(1);
        if (IsChildCountBiggerThanOne(card_realityTrans))
        {
            GameObject.Destroy(card_realityTrans.GetChild(0).gameObject);
        }
        Transform card_fakeTrans = iRootTrans.GetChild(2);
        if (IsChildCountBiggerThanOne(card_fakeTrans))
        {
            GameObject.Destroy(card_fakeTrans.GetChild(0).gameObject);
        }

        // The prefab name is computed here, before eRear is changed below, so the first card still
        // uses the original rarity.
        CreateCardsPrefab(iBackGround, card_realityTrans.gameObject, iCreateOverAction);
        if (iBackGround.IsFake())
        {
            // Changes the shared entry, so the card built next (and any later reader of eRear)
            // uses the real rarity.
            iBackGround.eRear = iBackGround.eRear_Reality;
            CreateCardsPrefab(iBackGround, card_fakeTrans.gameObject, iCreateOverAction);
        }
    }
    private bool IsChildCountBiggerThanOne(Transform iGobjTrans)
    {
        return iGobjTrans.childCount > 0;
    }
    private void CreateCardsPrefab(BackGround iBackGround, GameObject iRoot_Card, Action iCreateOverAction)
    {
        Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab(GetCardsPrefabName(iBackGround), (iCardGobj) =>
        {
            Utility.AddChild(iCardGobj, iRoot_Card, false);
            // The action runs only on the load that brings the counter to zero.
            if (--m_createCounter == 0 && iCreateOverAction != null)
            {
                iCreateOverAction();
            }
        }, false);
    }
    private string GetCardsPrefabName(BackGround iBackGround)
    {
        if (iBackGround.IsRole)
        {
            // Roles map six rarities to six character cards; any other value falls back to the
            // first.
            switch (iBackGround.eRear)
            {
                case eRear.N: return "Gacha_Card_Char_01";
                case eRear.R: return "Gacha_Card_Char_02";
                case eRear.SR: return "Gacha_Card_Char_03";
                case eRear.SSR: return "Gacha_Card_Char_04";
                case eRear.LR: return "Gacha_Card_Char_05";
                case eRear.UR: return "Gacha_Card_Char_06";
            }
            return "Gacha_Card_Char_01";
        }
        else
        {
            // Non-role entries map five qualities to cards, with equipment using its own range;
            // unmatched values fall back to the lowest card.
            var iQualityType = RPSUtility.Convert.GeteQualityDataBy(iBackGround.eQualityType);
            if (iBackGround.IsEquip)
            {
                switch (iQualityType)
                {
                    case eQualityTypeData.White: return "Goddess_Card_11";
                    case eQualityTypeData.Green: return "Goddess_Card_12";
                    case eQualityTypeData.Blue: return "Goddess_Card_13";
                    case eQualityTypeData.Purple: return "Goddess_Card_14";
                    case eQualityTypeData.Gold: return "Goddess_Card_15";
                }
                return "Goddess_Card_11";
            }
            else
            {
                switch (iQualityType)
                {
                    case eQualityTypeData.White: return "Goddess_Card_01";
                    case eQualityTypeData.Green: return "Goddess_Card_02";
                    case eQualityTypeData.Blue: return "Goddess_Card_03";
                    case eQualityTypeData.Purple: return "Goddess_Card_04";
                    case eQualityTypeData.Gold: return "Goddess_Card_05";
                }
            }
            return "Goddess_Card_01";
        }
    }
    /// <summary>
    /// Collects the animators of the fake slots only; when there are none, the callback runs
    /// immediately without waiting.
    /// </summary>
    public void PlayFakeToRealityState(Action iCallback_PlayAnimaOver)
    {
        int list_BackGround_Count = m_list_BackGround.Count;
        int child_cout = m_root_Ten_Card.childCount;
        List<Animator> _listAnimator = new List<Animator>(10);

        for (int i = 0; i < child_cout; i++)
        {
            if (i < list_BackGround_Count)
            {
                if (m_list_BackGround[i].IsFake())
                {
                    _listAnimator.Add(m_root_Cardbackgroun.GetChild(i).GetComponent<Animator>());
                }
            }
        }

        if (_listAnimator.Count > 0)
        {
            StartCoroutine(PlayAwakeAnima(_listAnimator, iCallback_PlayAnimaOver));
        }
        else if (iCallback_PlayAnimaOver != null)
        {
            iCallback_PlayAnimaOver();
        }
    }
    private IEnumerator PlayAwakeAnima(List<Animator> iList_Animator, Action iCallback_PlayAnimaOver)
    {
        yield return new WaitForSeconds(m_waitTimeInitial);
        // A destroyed GameObject compares as false in Unity, which stops the sequence and skips
        // the callback.
        if (!gameObject)
        {
            yield break;
        }

        yield return StartCoroutine(WaitToRealityTime(iList_Animator));

        yield return new WaitForSeconds(m_waitTimeAwakeEnd);
        if (iCallback_PlayAnimaOver != null)
        {
            iCallback_PlayAnimaOver();
        }
    }
    private IEnumerator WaitToRealityTime(List<Animator> iList_Animator)
    {
        int _idx = 0;
        while(true)
        {
            Animator _cur_animator = iList_Animator[_idx];
            _cur_animator.Play("Awake");
            yield return new WaitForSeconds(m_waitTimePlayNextCard);
            if (!gameObject)
            {
                yield break;
            }
            _idx++;
            if (_idx == iList_Animator.Count)
            {
                yield break;
            }
        }
    }
    /// <summary>
    /// Plays the sound of the entry at the current index and moves on only when that entry is a
    /// role.
    /// </summary>
    public void PlaySE_TurnOverCard()
    {
        if (m_idx_PlaySE_TurnOverCard < m_list_BackGround.Count)
        {
            BackGround cur_BackGround = m_list_BackGround[m_idx_PlaySE_TurnOverCard];
            if (cur_BackGround.IsRole)
            {
                PlaySE(cur_BackGround.SE);
                m_idx_PlaySE_TurnOverCard++;
            }
        }
    }
}
