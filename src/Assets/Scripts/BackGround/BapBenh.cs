/*
 * Tilts a seesaw between 45 and -45 degrees on Z, with x as the blend factor, so x 0.5 is level.
 * CheckBapBenh pushes x away from 0.5 while something stands on a side. Once everything has left,
 * check is set and x creeps back toward 0.5 by 0.005 each frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BapBenh : MonoBehaviour {	
	public float x;
	public bool check;

	void Start () {
		x=0.5f;
	}	
	void Update () {
		if (check) {
			// At 0.5 both branches run in one frame and cancel, so x stays near level. Values
			// outside -0.1 to 1.1 are never moved back.
			if (x <= 1.1f && x >= 0.5f) {
				x = x - 0.005f;
			}
			if (x >= -0.1f && x < 0.5f) {
				x = x + 0.005f;
			}
		
		}
       BapBenhRotation();
	}
	void FixedUpdate(){
		
	}
    public void BapBenhRotation()
    {
        // Lerp clamps x to 0..1, so x 1 gives -45, x 0 gives 45 and x 0.75 gives -22.5.
        float newRotationZ = Mathf.Lerp(45, -45, x);
        GetComponent<Transform>().rotation = Quaternion.Euler(0, 0, newRotationZ);
        
    }
	void OnTriggerExit2D(Collider2D collider)
	{
		if (collider.tag == "Player" || collider.tag == "Enemy" || collider.tag == "Item") {
			check = true;
		}

	}
     /// <summary>
     /// This runs every physics step while a tagged body is inside, so the return to level stays
     /// off until OnTriggerExit2D fires.
     /// </summary>
     void OnTriggerStay2D(Collider2D collider)
    {
		if (collider.tag == "Player" || collider.tag == "Enemy" || collider.tag == "Item")
        {
			check = false;
        }
    }
    IEnumerator WaitForCheck()
    {
        yield return new WaitForSeconds(2f);
    }
}
