/*
 * Carries a loaded tip picture, its text and its slot type to the display code.
 */
using UnityEngine;

public class TipLoadingClass
{
	public GameObject PicGO;
	public string TextContent = string.Empty;
	public int tipType = 1;
}
