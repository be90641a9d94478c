/*
 * Pinch-scales this object between half and double its starting x scale. It sets
 * controller.isZoomTrue true for one touch and false once a second touch is present.
 */
using UnityEngine;

public class Zoom_rotate : MonoBehaviour
{
	public float initialFingersDistance;
	public Vector3 initialScale;
	public float scaleFactor;
	Controller controller;
	float startscale;
	float minvalue,maxvalue;

	void Start ()
	{
		controller = FindObjectOfType<Controller>();
		startscale=transform.localScale.x;
		// For example, a starting x scale of 0.4 gives limits of 0.2 and 0.8.
		minvalue=startscale/2;
		maxvalue=startscale*2;
		Debug.Log("=====start="+startscale +"mianvalue"+minvalue+"max value"+maxvalue);
	}
	void Update ()
	{
		int i =0;
		foreach (Touch touch in Input.touches)
		{
			i++;
			if(i==1)
			{
				controller.isZoomTrue=true;
			}
			if (i == 2)
			{
				controller.isZoomTrue=false;

				// The second touch's Began records the finger gap and the current scale. Later
				// frames multiply that scale by current gap over recorded gap, so 100 to 150 gives
				// 1.5 times. The clamp checks x only and sets all three axes.
				if (touch.phase == TouchPhase.Began)
				{
					initialFingersDistance = Vector2.Distance(Input.touches[0].position,Input.touches[1].position);
					initialScale = transform.localScale;
					Debug.Log("It i js."+initialScale);
				}
				else
				{
					float currentFingersDistance = Vector2.Distance(Input.touches[0].position,Input.touches[1].position);
					scaleFactor = currentFingersDistance/initialFingersDistance;
					transform.localScale = initialScale * scaleFactor;
					if(transform.localScale.x<minvalue)
					{
						transform.localScale = new Vector3(minvalue,minvalue,minvalue);
					}
					if(transform.localScale.x>maxvalue)
					{
						transform.localScale = new Vector3(maxvalue,maxvalue,maxvalue);
					}
					Debug.Log("=====start="+transform.localScale);
				}
			}
		}
	}
}
