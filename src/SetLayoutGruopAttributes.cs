/*
 * Exposes IniSetAttribute, which takes the GameObject holding a scroll content, and a Start hook;
 * calling either has no effect.
 */
using UnityEngine;

public class SetLayoutGruopAttributes : MonoBehaviour
{
    void Start()
    {

    }

    /*---------------------------------------------------------------------
     * igameobject:Content的object
     *・請丟有掛Content的gameobject近來
    ---------------------------------------------------------------------*/
    public void IniSetAttribute(GameObject igameobject)
    {
    }
}
