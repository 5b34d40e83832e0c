/*
 * Moves the object by touch. Each frame, the first touch's drag distance, scaled by speed and
 * frame time, is added to the position.
 */
using UnityEngine;

public class TextMover : MonoBehaviour
{
    [SerializeField]
    private float speed = 30f;

    void Update()
    {
        float h, v;
        GetMobile(out h, out v);
        // For example, a 10-pixel drag at speed 30 over 0.02 s moves 10 × 30 × 0.02 = 6 units.
        transform.position = transform.position + new Vector3(h, v) * speed * Time.deltaTime;
    }


    private void GetMobile(out float h, out float v)
    {
        if (Input.touchCount > 0)
        {

            if (Input.GetTouch(0).phase == TouchPhase.Moved)
            {

                Vector2 delta = Input.GetTouch(0).deltaPosition;
                h = delta.x;
                v = delta.y;

                return;

            }

        }
        h = v = 0;
    }

    private void GetDesktop(out float h, out float v)
    {
        h = Input.GetAxis("Horizontal");
        v = Input.GetAxis("Vertical");
    }
}
