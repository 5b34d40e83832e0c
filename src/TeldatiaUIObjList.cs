/*
 * Holds public titleList and gameObjectList arrays that Unity serializes; no behaviour.
 */
using UnityEngine;

public class TeldatiaUIObjList : MonoBehaviour
{

    public string[] titleList;
    public GameObject[] gameObjectList;


}
