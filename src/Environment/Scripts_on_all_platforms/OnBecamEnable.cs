/*
 * Turns this script, and any tk2d sprite and sprite animator on this object, on when its renderer
 * becomes visible to a camera and off when no camera sees it, so offscreen platforms stop
 * animating.
 */
using UnityEngine;

public class OnBecamEnable : MonoBehaviour {

	public void OnBecameVisible()
    {
       enabled = true;
       if(GetComponent<tk2dSpriteAnimator>() != null)
	   {
        GetComponent<tk2dSpriteAnimator>().enabled = true;
		}
		if(GetComponent<tk2dSprite>() != null)
	   {
        GetComponent<tk2dSprite>().enabled = true;
		}
    }

    public void OnBecameInvisible()
    {
        enabled = false;
       if(GetComponent<tk2dSpriteAnimator>() != null)
	   {
        GetComponent<tk2dSpriteAnimator>().enabled = false;
		}
		if(GetComponent<tk2dSprite>() != null)
	   {
        GetComponent<tk2dSprite>().enabled = false;
		}
    }
}
