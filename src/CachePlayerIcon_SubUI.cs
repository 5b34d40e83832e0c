/*
 * Shows one player icon under this object, either a social picture or a leader role picture. The
 * first call asks GlobalIconModule for a new icon and attaches it as a child. Later calls
 * re-initialise that same icon in place. The given callback runs with the icon once it is ready.
 */
using UnityEngine;
using com.teldatia.game.protobuf;

public class CachePlayerIcon_SubUI : SubUIBase
{
    IconClass m_playerIconClass;
    PlayerIcon m_playerIcon;
    /// <summary>
    /// 目前只畫社交玩家
    /// </summary>
    public void SetSocialIcon(IconClass iIconClass)
    {
        // Passes a do-nothing callback so SetPlayerIcon can always invoke it without a null check.
        SetPlayerIcon(iIconClass, PlayerIcon.ePlayerIconType.SOCIAL_PIC, iIcon =>
        {

        });
    }
    public void SetSocialIcon(IconClass iIconClass, System.Action<PlayerIcon> iCreateOverCallbackAction)
    {
        SetPlayerIcon(iIconClass, PlayerIcon.ePlayerIconType.SOCIAL_PIC, iCreateOverCallbackAction);
    }

    /// <summary>
    /// 目前只畫隊長玩家用
    /// </summary>
    public void SetBehalfRole(IconClass iIconClass)
    {
        SetPlayerIcon(iIconClass, PlayerIcon.ePlayerIconType.LEADER_ROLE_PIC, iIcon =>
        {

        });
    }
    public void SetBehalfRole(IconClass iIconClass, System.Action<PlayerIcon> iCreateOverCallbackAction)
    {
        SetPlayerIcon(iIconClass, PlayerIcon.ePlayerIconType.LEADER_ROLE_PIC, iCreateOverCallbackAction);
    }

    #region 共用function
    void SetPlayerIcon(IconClass iIconClass, PlayerIcon.ePlayerIconType iePlayerIconType, System.Action<PlayerIcon> iCreateOverCallbackAction)
    {
        // Recorded before the asynchronous request so that a late reply can be matched against the
        // most recent call.
        m_playerIconClass = iIconClass;
        if (m_playerIcon)
        {
            m_playerIcon.InitPlayerIcon(iIconClass, iePlayerIconType, (iPlayer, iPlayerIcon) =>
                {
                    iCreateOverCallbackAction.Invoke(iPlayerIcon);
                });
        }
        else
        {
            Singleton<GlobalIconModule>.Ins.GetPlayerIcon(iIconClass, iePlayerIconType, (iPlayer, iPlayerIcon) =>
            {
                // Keeps the icon only if no newer call has changed the requested IconClass and
                // this component has not been destroyed, since Unity's bool conversion of a
                // destroyed object is false. Otherwise the fresh icon is thrown away.
                if (iPlayer == m_playerIconClass && this)
                {
                    m_playerIcon = iPlayerIcon;
                    Utility.AddChild_OnlyMe(iPlayerIcon.gameObject, this.gameObject);
                    iCreateOverCallbackAction.Invoke(iPlayerIcon);
                }
                else
                {
                    Destroy(iPlayerIcon.gameObject);
                }
            });
        }
    }
    #endregion
}
