/*
 * Star rating display in which each child is one star. SetStars turns every star off, then lights
 * the first N. FlashStar plays the flash animation on one star, counted from 1.
 */
using UnityEngine;

public class StarAll : MonoBehaviour {
	
	#region Fucntion
	private Transform GetStarTransBy(int iIdx)
	{
		return transform.GetChild (iIdx);
	}

	private void LightingStar(int iIdx)
	{
		GetStarTransBy (iIdx).gameObject.SetActive (true);
	}

	private void DarkestStar(int iIdx)
	{
		GetStarTransBy (iIdx).gameObject.SetActive (false);
	}

	public void SetStars(int iStarNum)
	{
		for( int i = 0 ; i < transform.childCount ; i++ )
		{
			DarkestStar(i);
		}

		// Out-of-range counts, such as 0 or more than the child count, are logged and leave every
		// star dark. With 5 children, SetStars(3) lights children 0 to 2.
		if( iStarNum < 1 || iStarNum > transform.childCount )
		{
			Debug.LogError( "StarAll腳本，設定星等錯誤，無法設定，星等：" + iStarNum);
			return ;
		}

		for( int i = 0 ; i < iStarNum ; i++ )
		{
			LightingStar(i);
		}
	}

	public void FlashStar(int iStarLv)
	{
		if( iStarLv < 1 || iStarLv > transform.childCount )
		{
			Debug.LogError( "StarAll腳本，星等錯誤，無法設定，星等：" + iStarLv);
			return ;
		}
		GetStarTransBy (iStarLv - 1).GetComponent<Animator> ().Play ("flash");
	}
	#endregion


}
