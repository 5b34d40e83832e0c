/*
 * Holds a story setting ID and a language code that defaults to zhtw.
 */
using UnityEngine;

/// <summary>
/// 存放劇情動畫相關資訊
/// </summary>
public class StoryDataModule : MonoBehaviour
{
    //劇情設定ID
    public string StorySettingID;

    private eLanguageCode m_original_LanguageSetting;
    public eLanguageCode m_LanguageCode = eLanguageCode.zhtw;
}
