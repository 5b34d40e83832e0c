/*
 * Tags a button with the stage difficulty it stands for.
 */
using UnityEngine;

public class BtnDifficulty : SubUIBase
{
    public eStageDifficulty m_stageDifficulty;
}
