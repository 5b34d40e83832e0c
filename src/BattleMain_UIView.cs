/*
 * Main-UI screen whose create, message, update and Esc handlers do nothing; closing it destroys
 * its GameObject.
 */
using UnityEngine;
using System;

public class BattleMain_UIView : MainUIBase {
	public BattleMain_UIView ()
	{
		
	}

	public override void OnCreateUISend (params object[] iObjects)
	{
		
	}


	public override void OnDirectlyCloseThisUI ()
	{
		// Removes the whole view object instead of only hiding it.
		UnityEngine.Object.Destroy (gameObject);
	}

	public override void OnUIMessage (params object[] _Object)
	{
		
	}

	public override void OnUpdateUI (System.Type iDestroyUIClassType, params object[] iObject)
	{
		
	}

	public override void OnEscKeyCalled ()
	{
		
	}
}
