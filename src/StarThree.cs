/*
 * Lights up to three small star objects from a per-star list, where any positive entry turns its
 * star on.
 */
using UnityEngine;
using System.Collections.Generic;

public class StarThree : SubUIBase {
	private enum eStarThree_ObjGroup {
		None = -1,
		Script_StarBig1A,
		Script_StarBig2A,
		Script_StarBig3A,
		Script_Star1A,
		Script_Star2A,
		Script_Star3A,
		MAX
	}

	GameObject[] m_gameObjectList;
	private const int FullStarCount = 3;
	public List<int> m_starCount = new List<int>(){0,0,0};

	void Start() {
	}

	void Awake() {
		// The name order must match eStarThree_ObjGroup so that each enum value indexes its own
		// object.
		m_gameObjectList = GetGOs(this.transform, new string[] {
			"1BigStar",
			"2BigStar",
			"3BigStar",
			"1Star",
			"2Star",
			"3Star"
		});
	}

	public void SetStar(List<int> iStarCount) {
		m_starCount = iStarCount;

		// Short lists are padded with zeros in place, so the caller's list, which is also stored
		// in m_starCount, grows to three entries. For example, [1] becomes [1,0,0].
		while(iStarCount.Count < 3) {
			iStarCount.Add(0);
		}

		m_gameObjectList[(int)eStarThree_ObjGroup.Script_Star1A].SetActive(iStarCount[0] > 0);
		m_gameObjectList[(int)eStarThree_ObjGroup.Script_Star2A].SetActive(iStarCount[1] > 0);
		m_gameObjectList[(int)eStarThree_ObjGroup.Script_Star3A].SetActive(iStarCount[2] > 0);
	}
}
