/*
 * Scales this object each frame from a two-finger pinch, measured against the finger distance and
 * scale saved when the second finger lands. Only the x component is checked against the 0.5 to 2
 * range, and a clamp makes the scale uniform.
 */
using UnityEngine;

public class PinchZoom : MonoBehaviour
{
    public float initialFingersDistance;
    public Vector3 initialScale;
    public Vector2 touchDeltaPosition;

    public virtual void Update()
    {
        int i = 0;
        Debug.Log("<color=green> lastModel.transform.scale   = </color> " + transform.localScale + " ..GameObject Name = " + gameObject);
        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                touchDeltaPosition = Input.GetTouch(0).deltaPosition;
            }
        }
        // Only the second touch in the list triggers work; a third or later finger adds nothing.
        foreach (Touch touch in Input.touches)
        {
            i++;
            if (i == 2)
            {
                if (touch.phase == TouchPhase.Began)
                {
                    initialFingersDistance = Vector2.Distance(Input.touches[0].position, Input.touches[1].position);
                    initialScale = transform.localScale;
                }
                else
                {
                    float currentFingersDistance = Vector2.Distance(Input.touches[0].position, Input.touches[1].position);
                    // For example, fingers starting 200 apart and now 300 apart give 1.5, so a
                    // saved scale of 1 becomes 1.5.
                    float scaleFactor = currentFingersDistance / initialFingersDistance;
                    transform.localScale = initialScale * scaleFactor;

                    // Written as a negation, so a NaN x also fails this test and lands at 0.5.
                    if (!(transform.localScale.x >= 0.5f))
                    {
                        transform.localScale = Vector3.one * 0.5f;
                    }
                    else if (!(transform.localScale.x <= 2f))
                    {
                        transform.localScale = Vector3.one * 2f;
                    }
                }
            }
        }
    }
}
