using MarchingBytes;
using System;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class LoopHorizontalScrollRect : LoopScrollRect
	{
		EasyObjectPool mEasyObjectPool;

		public LoopHorizontalScrollRect(){
		}

		/// <summary>
		/// Item extent along x includes spacing, e.g. preferred width 100 plus spacing 10 gives
		/// 110.
		/// </summary>
		protected override float GetSize(RectTransform item)
		{
			float contentSpacing = this.contentSpacing;
			return LayoutUtility.GetPreferredWidth(item) + contentSpacing;
		}

		protected override float GetDimension(Vector2 vector)
		{
			return vector.x;
		}

		protected override Vector2 GetVector(float value)
		{
			// A positive value becomes a negative x offset.
			return new Vector2(-value, 0);
		}

		/// <summary>
		/// The pool is created here, so InitLoopScrollRect must be called after Awake. The
		/// container is a child of this object.
		/// </summary>
		protected override void Awake() {

			//建立objectPool容器
			GameObject tmpDynamicPool = new GameObject("ContentGameObject_Pool");
			mEasyObjectPool = tmpDynamicPool.AddComponent<EasyObjectPool>();
			tmpDynamicPool.transform.SetParent(transform);
		}


		protected override void Start()
		{
			base.Awake();
			directionSign = -1;
			GridLayoutGroup layout = content.GetComponent<GridLayoutGroup>();
			// GridLayoutGroup only supports vertical scroll rect
			if (layout != null && layout.constraint != GridLayoutGroup.Constraint.FixedRowCount)
			{
				Debug.LogError("[LoopHorizontalScrollRect] unsupported GridLayoutGroup constraint");
			}
		}

		/// <summary>
		/// Takes the content and scroll axes from the ScrollRect on this object, then destroys that
		/// component. Items are pooled under the prefab's name.
		/// </summary>
		public LoopHorizontalScrollRect InitLoopScrollRect(GameObject iPoolObject, Action<Transform, int> iDisPlayAction)
		{
			ItemDisplayAction = iDisPlayAction;
			mEasyObjectPool.InitPools(iPoolObject);

			ScrollRect tmpScrollRect=this.GetComponent<ScrollRect>();
			content = tmpScrollRect.content;
			prefabPool = mEasyObjectPool;
			prefabPoolName=iPoolObject.name;
			horizontal = tmpScrollRect.horizontal;
			vertical = tmpScrollRect.vertical;
			GameObject.Destroy (tmpScrollRect);
			return this;
		}

		protected override bool UpdateItems(Bounds viewBounds, Bounds contentBounds)
		{
			bool updated = false;

			// special case: handling movement in the direction the content is smaller than the viewport
			//      [=======]        viewport
			//   [=====]             content
			//
			//   when we detect the movement direction (here to the right), we try adding elements in the opposite direction
			//
			//      [=======]        viewport
			//         [=====]       content
			//
			//   now, we can scroll in the movement direction again
			//
			//      [=======]        viewport
			//   [=====]             content


			// scroll to right
			if (viewBounds.max.x > contentBounds.max.x)
			{
				// Threshold is raised above the added item's size, e.g. size 200 makes it 220, so
				// the new item is not deleted again on the next pass.
				float size = NewItemAtEnd();
				if (size > 0)
				{
					// don't stretch content when adding elements
					if (threshold < size)
						threshold = size * 1.1f; // Inspector display fix

					updated = true;
				}
			}
			// scroll to left
			else if (viewBounds.max.x < contentBounds.max.x - threshold)
			{
				// Because of the else-if, each edge gets at most one add or one delete per call.
				float size = DeleteItemAtEnd();
				if (size > 0)
					updated = true;
			}

			// scroll to left
			if (viewBounds.min.x < contentBounds.min.x)
			{
				float size = NewItemAtStart();
				if (size > 0)
				{
					// don't stretch content when adding elements
					if (threshold < size)
						threshold = size * 1.1f; // Inspector display fix

					updated = true;
				}
			}
			// scroll to right
			else if (viewBounds.min.x > contentBounds.min.x + threshold)
			{
				float size = DeleteItemAtStart();
				if (size > 0)
					updated = true;
			}
			return updated;
		}
	}
}
