/*
 * Shows one of three named containers, hiding the others, and places the given object in it after
 * hiding that container's earlier children.
 */
using UnityEngine;

public class Battle_CGRoot : SubUIBase {
	private GameObject[] mGos;
	private bool mIsInit;

	public Battle_CGRoot ()
	{
		
	}

	void Init() {
		if ( mIsInit )
			return;
		
		// Name order must follow eCGType's integer values, because mGos is indexed by casting the
		// enum.
		mGos = GetGOs( new string[] { "Awake", "Active", "Hero" } );
		
		mIsInit = false;
	}

	public void SetCGRoot( GameObject iGo, eCGType iRootType ) {
		Init ();

		CloseAllGo();

		// Runs before AddChild so the new object is not hidden along with the old children.
		SetObjStatus( iRootType, true  );

		Utility.AddChild( iGo, mGos[(int)iRootType], false );

		mGos[(int)iRootType].SetActive(true);
		iGo.SetActive(true);
	}

	// Private

	private void CloseAllGo() {
		foreach (GameObject tmpGo in mGos) {
			if ( tmpGo != null )
				tmpGo.SetActive( false );
		}
	}

	private void SetObjStatus( eCGType iRootType, bool iStatus ) {
		if ( mGos[(int)iRootType] == null )
			return;

		if ( iStatus )
		{
			for( int i = 0; i < mGos[(int)iRootType].transform.childCount; i++ )
			{
				mGos[(int)iRootType].transform.GetChild(i).gameObject.SetActive(false);
			}
		}

		mGos[(int)iRootType].SetActive( iStatus );
	}
}
