/*
 * Shrinks a UI Image along one or both axes in proportion to a rate, measured against the size it
 * had when first initialized. Init caches the Image, classifies its RectTransform anchors with
 * GetAnchor, and asks GetSizeDelta for the rendered size, which for stretched anchors means
 * walking up the parents; it also stores the starting sizeDelta. SetImageSize then subtracts (1 -
 * rate) times that size from the stored sizeDelta, initializing lazily on first use and doing
 * nothing when the rate has not changed.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


[RequireComponent(typeof(Image))]
public class UI_ImageSizeFill : MonoBehaviour
{
	public enum ScaleChangeType
	{
		Horizontal ,
		Verticle ,
		All
	}

	/// <summary>
	/// Values below 10 are point anchors and 11 and up are stretch anchors; GetSizeDelta relies on
	/// that split through its &lt; 10 test.
	/// </summary>
	public enum ImageAnchor
	{
		TopLeft ,
		TopCenter ,
		TopRight ,

		MiddleLeft ,
		MiddleCenter ,
		MiddleRight ,

		BottomLeft ,
		BottomCenter , 
		BottomRight ,

		StretchLeft = 11 ,
		StretchCenter ,
		StretchRight ,

		StretchTop ,
		StretchMiddle ,
		StretchBottom ,

		AllStretch = 21
	}




	private	bool	mIsInit;
	private	Image	mImg ;
	private	ImageAnchor			mAnchor			= ImageAnchor.MiddleCenter;
	private	Vector2				mRealSize		= Vector2.zero;
	private	Vector2				mSizeDelta		= Vector2.zero;
	/// <summary>
	/// Starts at 1, so a first SetImageSize(1f) skips the resize as unchanged, which matches the
	/// untouched size anyway.
	/// </summary>
	private	float				mRate			= 1f;
	public	ScaleChangeType		ScaleChange		;
	

	[ContextMenu("Init")]
	public void Init()
	{
		if( null == mImg )
		{
			mImg	= this.gameObject.GetComponent<Image>();
		}

		if( null == mImg )
		{
			Debug.LogError("並沒有IMAGE 物件請檢察~!!");
			return ;
		}


		mAnchor		= GetAnchor( mImg.GetComponent<RectTransform>() );
		mRealSize	= GetSizeDelta( mAnchor , mImg.rectTransform );
		mSizeDelta	= mImg.rectTransform.sizeDelta;

		mIsInit		= true;
	}



	private Vector2 GetSizeDelta( ImageAnchor iAnchor , RectTransform iRectT )
	{
		if( null == iRectT )
		{
			return Vector2.zero;
		}


		Vector2 tSizeDelta = Vector2.zero;
		// Point anchors make sizeDelta the real size; stretch anchors make it an offset from the
		// parent, so the parent's size is added on the stretched axes.
		if( (int) iAnchor < 10 )
		{
			tSizeDelta = iRectT.sizeDelta;
		}
		else
		{
			// Despite its name, tParentSizeDelta holds this transform's own sizeDelta.
			Vector2		tParentSizeDelta	= iRectT.sizeDelta;
			if( null == iRectT.parent )
			{
				// With no parent there is nothing to add, so the own sizeDelta is used as the
				// size.
				tSizeDelta = tParentSizeDelta;
			}
			else
			{
				ImageAnchor	tParentAnchor	= ImageAnchor.MiddleCenter;
				RectTransform	tParent		= iRectT.parent.GetComponent<RectTransform>();
				Vector2			tSD			= Vector2.zero;


				tParentAnchor	= GetAnchor( tParent );
				// Recurses upward until an ancestor has a point anchor or no parent; a parent
				// without a RectTransform logs an error in GetAnchor and contributes zero.
				tSD				= GetSizeDelta( tParentAnchor , tParent );

				// Example: parent width 300 and own sizeDelta.x of -20 give a real width of 280.
				if( iAnchor == ImageAnchor.StretchBottom  || 
				    iAnchor == ImageAnchor.StretchMiddle  || 
				    iAnchor == ImageAnchor.StretchTop )
				{
					//X 的大小需要用Parent 去取得
					tSizeDelta = new Vector2( tSD.x + tParentSizeDelta.x , tParentSizeDelta.y );
				}
				else if( iAnchor == ImageAnchor.StretchLeft  || 
				         iAnchor == ImageAnchor.StretchCenter  || 
				         iAnchor == ImageAnchor.StretchRight )
				{
					//Y 的大小需要用Parent 去取得
					tSizeDelta = new Vector2( tParentSizeDelta.x , tSD.y + tParentSizeDelta.y );
				}
				else
				{
					tSizeDelta = new Vector2( tSD.x + tParentSizeDelta.x , tSD.y + tParentSizeDelta.y );
				}
			}
		}

		return tSizeDelta;
	}

	public void SetImageSize( float iRate , Image iImage = null)
	{
		if( null != iImage )
		{
			mImg	= iImage;
		}

		if( false == mIsInit )
		{
			Init();
		}

		if( null == mImg )
		{
			return ;
		}

		if( mRate != iRate )
		{
			mRate	= iRate;

			Vector2	tSize	= Vector2.zero;
			switch( ScaleChange )
			{
			case ScaleChangeType.Horizontal:
				// Example with real width 280 and sizeDelta.x -20: rate 0.5 gives -20 - 0.5*280 =
				// -160, leaving 140 of the parent's 300.
				tSize = new Vector2( mSizeDelta.x - (1f - mRate) * mRealSize.x , mSizeDelta.y);
				break;
			case ScaleChangeType.Verticle:
				tSize = new Vector2( mSizeDelta.x , mSizeDelta.y - (1f - mRate) * mRealSize.y );
				break;
			// ScaleChangeType.All, and any other value, scales both axes.
			default : 
				tSize = new Vector2( mSizeDelta.x - (1f - mRate) * mRealSize.x , mSizeDelta.y - (1f - mRate) * mRealSize.y );
				break;
			}
		

			mImg.rectTransform.sizeDelta	= tSize;
		}


	}

	private ImageAnchor GetAnchor( RectTransform iRectT )
	{
		//自行判斷用哪一種方式填入

		//x anchor 從 0~1 y anchor 從 0~ 1 ; anchor->(0,1)  min = 0; max = 1

		ImageAnchor	tAnchor = 	ImageAnchor.MiddleCenter;

		if( null == iRectT )
		{
			Debug.LogError("Image為空~!! 請檢察~!!");
			return tAnchor;
		}

		//判斷 相同
		if( iRectT.anchorMin == iRectT.anchorMax )
		{
			//TopLeft
			if( 0f == iRectT.anchorMin.x  && 1f == iRectT.anchorMin.y  )
			{
				return ImageAnchor.TopLeft;
			}

			//Top
			if( 0.5f == iRectT.anchorMin.x  && 1f == iRectT.anchorMin.y  )
			{
				return ImageAnchor.TopCenter;
			}

			//TopRight
			if( 1f == iRectT.anchorMin.x  && 1f == iRectT.anchorMin.y  )
			{
				return ImageAnchor.TopRight;
			}




			//Left
			if( 0f == iRectT.anchorMin.x  && 0.5f == iRectT.anchorMin.y  )
			{
				return ImageAnchor.MiddleLeft;
			}

			//Middle
			if( 0.5f == iRectT.anchorMin.x  && 0.5f == iRectT.anchorMin.y  )
			{
				return ImageAnchor.MiddleCenter;
			}

			//Right
			if( 1f == iRectT.anchorMin.x  && 0.5f == iRectT.anchorMin.y  )
			{
				return ImageAnchor.MiddleRight;
			}



			//BottomLeft
			if( 0f == iRectT.anchorMin.x  && 0f == iRectT.anchorMin.y  )
			{
				return ImageAnchor.BottomLeft;
			}

			//Bottom
			if( 0.5f == iRectT.anchorMin.x  && 0f == iRectT.anchorMin.y  )
			{
				return ImageAnchor.BottomCenter;
			}

			//BottomRight
			if( 1f == iRectT.anchorMin.x  && 0f == iRectT.anchorMin.y  )
			{
				return ImageAnchor.BottomRight;
			}

			// Anchors are compared with exact float equality, so a point anchor at, say, (0.25,
			// 0.5) falls through to MiddleCenter.
			return ImageAnchor.MiddleCenter;
		}


		//判斷AllStretch
		if( 0f == iRectT.anchorMin.x  && 0f == iRectT.anchorMin.y )
		{
			// Only min (0,0) with max (1,1) counts as AllStretch; partial ranges such as 0.2 to
			// 0.8 on both axes reach the final MiddleCenter.
			if( 1f == iRectT.anchorMax.x  && 1f == iRectT.anchorMax.y )
			{
				return ImageAnchor.AllStretch;
			}
		}	



		//三個直線的部分
		if( iRectT.anchorMin.x == iRectT.anchorMax.x )
		{
			//StretchLeft
			if( 0f == iRectT.anchorMin.x )
			{
				return ImageAnchor.StretchLeft;
			}

			//StretchCenter
			if( 0.5f == iRectT.anchorMin.x )
			{
				return ImageAnchor.StretchCenter;
			}

			//StretchRight
			if( 1f == iRectT.anchorMin.x )
			{
				return ImageAnchor.StretchRight;
			}

			return ImageAnchor.MiddleCenter;
		}

		// Equal y means the image stretches horizontally, which GetSizeDelta handles by adding the
		// parent's width.
		if( iRectT.anchorMin.y == iRectT.anchorMax.y )
		{
			//StretchBottom
			if( 0f == iRectT.anchorMin.y )
			{
				return ImageAnchor.StretchBottom;
			}

			//StretchMiddle
			if( 0.5f == iRectT.anchorMin.y )
			{
				return ImageAnchor.StretchMiddle;
			}

			//StretchTop
			if( 1f == iRectT.anchorMin.y )
			{
				return ImageAnchor.StretchTop;
			}

			return ImageAnchor.MiddleCenter;
		}

		return tAnchor;
	}



}
