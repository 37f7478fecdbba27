/*
 * Sizes and positions a lava sprite from the parent InstantiateLava's sizeLava, and ties the
 * parent's activity to this renderer's visibility.
 */
using UnityEngine;

public class LavaRenderer : MonoBehaviour {
	float sizeLava;
	// Use this for initialization
	void Start () {
		sizeLava = GetComponentInParent<InstantiateLava>().sizeLava;
		// Shifts right by half the lava's width, at 0.8 units per size unit, minus 0.4; sizeLava
		// 10 gives x 3.6.
		transform.localPosition = new Vector3(0.8f * sizeLava/2 - 0.4f,-0.4f,0);
	}
	
	// Update is called once per frame
	void Update () {
		if(GetComponent<tk2dSprite>() != null)
		{
			GetComponent<tk2dSprite>().scale = new Vector3(sizeLava,11,1);
		}
	}
	public void OnBecameVisible()
    {
       enabled = true;
       if(GetComponent<tk2dSprite>() != null)
	   {
        GetComponent<tk2dSprite>().enabled = true;
		}
		if(GetComponentInParent<InstantiateLava>() != null)
	   {
        GetComponentInParent<InstantiateLava>().enabled = true;
		}
		if(GetComponentInParent<InstantiateLava>() != null)
		{
			// check is cleared while the renderer is visible and set when it is invisible. Every
			// call is guarded, so a missing sprite or parent is skipped.
			GetComponentInParent<InstantiateLava>().check = false;
		}
    }

    public void OnBecameInvisible()
    {
        enabled = false;
       	if(GetComponent<tk2dSprite>() != null)
	   	{
        GetComponent<tk2dSprite>().enabled = false;
		}
		if(GetComponentInParent<InstantiateLava>() != null)
	   	{
        GetComponentInParent<InstantiateLava>().enabled = false;
		}
		if(GetComponentInParent<InstantiateLava>() != null)
		{
			GetComponentInParent<InstantiateLava>().check = true;
		}

    }
}
