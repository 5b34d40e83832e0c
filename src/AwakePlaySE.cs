/*
 * Plays a named sound effect through the SoundModule singleton each time the object is enabled,
 * either once after DelaySec or repeatedly every FrequencySec. Disabling cancels the pending
 * calls, so re-enabling restarts the schedule.
 */
using UnityEngine;

public class AwakePlaySE : MonoBehaviour
{
	public float DelaySec;

	public string SE_Name = string.Empty;

	public float FrequencySec = -1f;

	private void AutoPlay()
	{
		if (this.SE_Name == string.Empty || this.SE_Name == "-1" || this.DelaySec < 0f)
		{
			return;
		}
		if (this.FrequencySec <= 0f)
		{
			Invoke("DelayPlaySE", this.DelaySec);
		}
		else
		{
			// For example, a delay of 0.5 and a frequency of 2 play the sound at 0.5, 2.5, 4.5
			// seconds and so on.
			InvokeRepeating("DelayPlaySE", this.DelaySec, this.FrequencySec);
		}
	}

	private void DelayPlaySE()
	{
		if (Singleton<SoundModule>.isSingletonExist())
		{
			Singleton<SoundModule>.Ins.PlaySE(this.SE_Name, string.Empty);
		}
	}

	private void OnDisable()
	{
		base.CancelInvoke();
	}

	private void OnEnable()
	{
		this.AutoPlay();
	}
}
