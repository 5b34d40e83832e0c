/*
 * Keeps a bar value clamped to 0..1 and, each time it changes, writes it in play mode to the
 * fillAmount of the Image on the first child, which must use the Filled type.
 */
using UnityEngine;

public class BarFillAmountTool : MonoBehaviour
{
	//語法糖區</要求是 0 ~ 1的float值 >--------------------------------------------------------------------
	private float m_barFillAmount;
	public float p_BarFillAmount
	{
		get
		{
			return m_barFillAmount;
		}
		set
		{
			float newBarFillAmount = -1;
			// Clamps out-of-range input: 1.7 stores 1 and -0.2 stores 0.
			if (value > 1f)
			{
				newBarFillAmount = 1f;
			}
			else if (value < 0f)
			{
				newBarFillAmount = 0f;
			}
			else
			{
				newBarFillAmount = value;
			}
			// Setting the stored value again skips the refresh, so assigning 0 before any other
			// value leaves the Image untouched.
			if(m_barFillAmount != newBarFillAmount)
			{
				m_barFillAmount = newBarFillAmount;
				CheckBarProgress();
			}
		}
	}

	//Func----------------------------------------------------------------------
	public void CheckBarProgress()
	{
		Transform targetTransform = gameObject.transform.GetChild(0);
		if (Application.isPlaying && targetTransform.GetComponent<UnityEngine.UI.Image>() != null)
		{
			if(targetTransform.GetComponent<UnityEngine.UI.Image>().type != UnityEngine.UI.Image.Type.Filled)
			{
				Debug.LogError("Bar條的設定錯誤::Bar條上方的Image元件的Image Type需要設定為Filled");
				return;
			}
			targetTransform.GetComponent<UnityEngine.UI.Image>().fillAmount = m_barFillAmount;
		}
	}
}
