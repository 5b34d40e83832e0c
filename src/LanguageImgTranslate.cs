/*
 * Swaps an Image's sprite for a language-specific one when the object wakes, unless the current
 * language is zhtw. The sprite's lowercased name is looked up in AssetRowModule to get a
 * subfolder. The version-area folder is searched first and the shared-asset folder second. Each
 * search tries a loose png under the asset bundle path before a Resources asset. If nothing is
 * found, the original sprite stays.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class LanguageImgTranslate : MonoBehaviour
{
	private void Awake()
	{
		this.Load();
	}

	/// <summary>
	/// Being public, it can also be called after Awake; each call uses the name of the sprite the
	/// Image holds at that moment.
	/// </summary>
	public void Load()
	{
		if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
		{
			return;
		}
		Image image = base.GetComponent<Image>();
		if (image == null)
		{
			Debug.LogError("LanguageImgTranslate腳本必須掛在需要翻譯圖片的物件上，GameObject：" + base.gameObject.name);
			return;
		}
		if (image.sprite == null)
		{
			Debug.LogError("需要圖片翻譯的物件，原始圖片是Null，GameObject：" + base.gameObject.name);
			return;
		}
		// Without the AssetRowModule singleton no name lookup is possible, so the sprite is left
		// as is.
		if (!Singleton<AssetRowModule>.isSingletonExist())
		{
			return;
		}
		string iSprite_or_PngName = image.sprite.name;
		Sprite sprite = null;
		sprite = this.Get_Sprite_ByTargetLanguage(iSprite_or_PngName);
		if (sprite == null)
		{
			sprite = this.Get_Sprite_inVersionShare(iSprite_or_PngName);
		}
		if (sprite != null)
		{
			image.sprite = sprite;
		}
	}

	private Sprite Get_Sprite_ByTargetLanguage(string iSprite_or_PngName)
	{
		Sprite sprite = null;
		iSprite_or_PngName = iSprite_or_PngName.ToLower();
		bool found = false;
		string iLanguageName = string.Empty;
		string path = string.Empty;
		iLanguageName = Singleton<AssetRowModule>.Ins.Get_AssetID_To_LanguagePath(iSprite_or_PngName, out found);
		if (found)
		{
			// For example, a sprite named "title" mapped to folder F gives
			// {bundle}/{area}/{lang}/F/title.png.
			path = string.Format("{0}/{1}/{2}/{3}/{4}.{5}", new object[]
			{
				Utility.TeldatiaBundle.AssetBundle_FullPath,
				RPS_ProjectSettings.VersionArea_to_FolderName,
				LanguageModule.CurrentLanguageCodeString,
				iLanguageName,
				iSprite_or_PngName,
				"png"
			});
			path = path.Replace("\\", "/");
			sprite = Utility.PngJpgFilePath_ToSprite(path, 100f);
			if (sprite != null)
			{
				return sprite;
			}
			// Resources paths carry no extension and are relative to a Resources folder, so the
			// bundle root and ".png" are dropped here.
			path = string.Format("{0}/{1}/{2}/{3}", new object[]
			{
				RPS_ProjectSettings.VersionArea_to_FolderName,
				LanguageModule.CurrentLanguageCodeString,
				iLanguageName,
				iSprite_or_PngName
			});
			sprite = Resources.Load<Sprite>(path);
			return sprite;
		}
		return null;
	}

	/// <summary>
	/// Uses the same two-step lookup as Get_Sprite_ByTargetLanguage, but under the shared-asset
	/// folder instead of the version-area folder.
	/// </summary>
	private Sprite Get_Sprite_inVersionShare(string iSprite_or_PngName)
	{
		Sprite sprite = null;
		iSprite_or_PngName = iSprite_or_PngName.ToLower();
		bool found = false;
		string iLanguageName = string.Empty;
		string path = string.Empty;
		iLanguageName = Singleton<AssetRowModule>.Ins.Get_AssetID_To_LanguagePath(iSprite_or_PngName, out found);
		if (found)
		{
			path = string.Format("{0}/{1}/{2}/{3}/{4}.{5}", new object[]
			{
				Utility.TeldatiaBundle.AssetBundle_FullPath,
				RPS_ProjectSettings.AssetShare_to_FolderName,
				LanguageModule.CurrentLanguageCodeString,
				iLanguageName,
				iSprite_or_PngName,
				"png"
			});
			path = path.Replace("\\", "/");
			sprite = Utility.PngJpgFilePath_ToSprite(path, 100f);
			if (sprite != null)
			{
				return sprite;
			}
			path = string.Format("{0}/{1}/{2}/{3}", new object[]
			{
				RPS_ProjectSettings.AssetShare_to_FolderName,
				LanguageModule.CurrentLanguageCodeString,
				iLanguageName,
				iSprite_or_PngName
			});
			sprite = Resources.Load<Sprite>(path);
			return sprite;
		}
		return null;
	}
}
