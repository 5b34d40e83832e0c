/*
 * Attaches a Costume record to a card so its costume can be read back later.
 */
using UnityEngine;


public class CostumeObj : MonoBehaviour {

    Costume m_Costume;

    public void SetData(Costume iCos)
    {
        m_Costume = iCos;
    }

    public Costume GetData()
    {
        return m_Costume;
    }
}
