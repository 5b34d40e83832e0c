using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Compose data for the compose screen: the recipes of each compose page, built from the
/// ComposeData table with counts from what the player owns, and the owned equipment that can be
/// consumed for an equipment material.
/// </summary>
public class ComposeModule : DataModuleBase
{
    /// <summary>
    /// An owned piece of equipment offered in place of a recipe's equipment material.
    /// </summary>
    private sealed class EquipReview : ComposeReview
    {
        private PreviewModule.PreviewBase m_previewObj;

        public EquipReview(Equip iEquip)
        {
            m_previewObj = RPSUtility.Convert.ToPreviewEq(iEquip);
        }

        public override PreviewModule.PreviewBase ToReview()
        {
            return m_previewObj;
        }

        public override bool IsRedDot()
        {
            return false;
        }
    }

    public override void OnDataModuleMessage(params object[] iObjects)
    {
    }

    public override void OnPrepareForGameRestart(Action iPrepareForDestroyEndCallBack)
    {
    }

    /// <summary>
    /// The recipes of one page; ComposeData.type holds the page's eComposeType value.
    /// </summary>
    public List<ComposeReview> GetList_ComposeReviewBy(eComposeType ieComposeType)
    {
        List<ComposeData> _settings = Singleton<SettingsModule>.Ins.GetSettingsData<ComposeData>().Where(iSetting => iSetting.type == (int)ieComposeType).ToList();
        List<ComposeReview> _list = new List<ComposeReview>(_settings.Count);
        foreach (ComposeData _setting in _settings)
        {
            _list.Add(new ComposeResult(_setting));
        }
        return _list;
    }

    /// <summary>
    /// The owned equipment of the material's group, to choose which pieces are consumed. Other
    /// materials have no choice and give an empty list.
    /// </summary>
    public List<ComposeReview> GetList_ComposeReviewBy(ComposeResult.ResourceObj iResourceObj)
    {
        List<ComposeReview> _list = new List<ComposeReview>();
        if (iResourceObj.IsEquip())
        {
            foreach (Equip _equip in Singleton<EquipModule>.Ins.GetEquips_SameGroup(iResourceObj.ComposeEquip))
            {
                _list.Add(new EquipReview(_equip));
            }
        }
        return _list;
    }

    /// <summary>
    /// True when any recipe of the page can be composed now.
    /// </summary>
    public bool IsRedDotBy(eComposeType ieComposeType)
    {
        return GetList_ComposeReviewBy(ieComposeType).Any(iReview => iReview.IsRedDot());
    }

    /// <summary>
    /// True when any page has the red dot.
    /// </summary>
    public bool IsRedDot()
    {
        return Enum.GetValues(typeof(eComposeType)).Cast<eComposeType>().Any(IsRedDotBy);
    }
}
