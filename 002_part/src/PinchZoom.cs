using Boo.Lang.Runtime;
using System;
using UnityEngine;

[Serializable]
public class PinchZoom : MonoBehaviour
{
    public float initialFingersDistance;
    public Vector3 initialScale;
    public Vector2 touchDeltaPosition;

    public virtual void Update()
    {
        int num = 0;
        Debug.Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("<color=green> lastModel.transform.scale   = </color> ", base.transform.localScale), " ..GameObject Name = "), base.gameObject));
        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                this.touchDeltaPosition = Input.GetTouch(0).deltaPosition;
            }
        }
        foreach (Touch local in Input.touches)
        {
            num++;
            // Only the second touch in the list drives the pinch; a third or later finger is
            // ignored, and the spread is always measured between touches 0 and 1.
            if (num == 2)
            {
                if (local.phase == TouchPhase.Began)
                {
                    this.initialFingersDistance = Vector2.Distance(Input.touches[0].position, Input.touches[1].position);
                    // Scale is taken from this frame, so each pinch is relative to the size when
                    // the second finger lands.
                    this.initialScale = base.transform.localScale;
                }
                else
                {
                    float num2 = Vector2.Distance(Input.touches[0].position, Input.touches[1].position);
                    // Ratio of current to starting spread, e.g. fingers starting 100 px apart and
                    // now 150 px give 1.5, so a scale of 1 becomes 1.5.
                    float num3 = num2 / this.initialFingersDistance;
                    base.transform.localScale = this.initialScale * num3;

                    // The clamp tests only x and then sets all axes equal, so a non-uniform
                    // starting scale becomes uniform at either limit.
                    if (!(base.transform.localScale.x >= 0.5f))
                    {
                        base.transform.localScale = Vector3.one * 0.5f;
                    }
                    else if (!(base.transform.localScale.x <= 2f))
                    {
                        base.transform.localScale = Vector3.one * 2f;
                    }
                }
            }
        }
    }
}
