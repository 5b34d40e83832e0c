/*
 * Destroys its GameObject once HoldTime, summed from Time.deltaTime, reaches WaitForSecond;
 * ScriptRunSpeed, clamped to 0..1, is only checked against zero, which pauses the countdown.
 */
using UnityEngine;

public class TimeToDestroyVfx : MonoBehaviour
{
    public float WaitForSecond;

    private float HoldTime;
    float mScriptRunSpeed = 1;

    public float ScriptRunSpeed {
        set
        {
            mScriptRunSpeed = Mathf.Clamp01(value);
        }
        get {

            return mScriptRunSpeed;
        }
    }

    void Update()
    {
        if (ScriptRunSpeed == 0) {
            return;
        }

        HoldTime += Time.deltaTime;

        if (HoldTime >= WaitForSecond)
        {
            Destroy(this.gameObject);
        }
    }
}
