/*
 * Drives a hero cut-in whose two animators cross-fade together between standby and active states,
 * optionally filling name, title and dialog text from an actor.
 */
using UnityEngine;

public class BattleTurtoise_SpecialHero : MonoBehaviour {

	public Animator MainAnimator;
	public Animator RoleAnimator;

	public string M_standyStr = string.Empty;
	public string M_activeStr = string.Empty;
	public string R_standyStr = string.Empty;
	public string R_activeStr = string.Empty;

	public UnityEngine.UI.Text TitleText;
	public UnityEngine.UI.Text ContentText;
	public UnityEngine.UI.Text DialogText;

	/// <summary>
	/// The texts change only when an actor is passed, and the default empty dialog then clears
	/// DialogText.
	/// </summary>
	public void CallStandy(Actor iActor = null,string iDialog = "")
	{
		if ( this.MainAnimator != null )
		{
			this.MainAnimator.CrossFade(M_standyStr,0.2f);
		}

		if ( this.RoleAnimator != null )
		{
			this.RoleAnimator.CrossFade(R_standyStr,0.2f);
		}

		if ( iActor != null )
		{
			if ( this.TitleText != null )
			{
				this.TitleText.text = iActor.memberData.RoleMain.Name;
			}

			if ( this.ContentText != null )
			{
				this.ContentText.text = iActor.memberData.RoleMain.Title;
			}

			if ( this.DialogText != null )
			{
				this.DialogText.text = iDialog;
			}
		}


	}

	/// <summary>
	/// Leaves the texts as the last CallStandy call set them.
	/// </summary>
	public void CallActive()
	{
		if ( this.MainAnimator != null )
		{
			this.MainAnimator.CrossFade(M_activeStr,0.2f);
		}

		if ( this.RoleAnimator != null )
		{
			this.RoleAnimator.CrossFade(R_activeStr,0.2f);
		}
	}

}
