/*
 * Login view subclass that adds only a static flag, which starts true.
 */
using UnityEngine;

public class Login_Main_UIView_JP_2 : Login_Main_UIView
{
    public static bool IsJapanVector = true;
}
