/*
 * Holds references to a buff icon's text and its icon root object.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeroBuffIcon : MonoBehaviour
{
    public Text BuffText;
    public GameObject IconRoot;
}
