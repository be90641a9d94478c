using UnityEngine;

public class tem : MonoBehaviour
{
	/// <summary>
	/// Holds two object references and has no behaviour of its own.
	/// </summary>
	public GameObject target, source;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
