/*
 * A tutorial prompt keyed by "Tutorial"+number in PlayerPrefs. It is destroyed at start if that
 * key holds a nonzero value and destroyed when the player touches it. Its drawing and animation
 * are switched by visibility.
 */
using UnityEngine;

public class TutDown : MonoBehaviour {
	public int number;
	void Start () {
		
		// A missing key reads as 0, so the prompt stays.
		if(PlayerPrefs.GetInt("Tutorial" + System.Convert.ToString(number)) != 0)
		{
			Destroy(gameObject);
		}

	}
	
	void OnBecameVisible()
	{
		// Drawing is re-enabled only while the key is still 0.
		if(PlayerPrefs.GetInt("Tutorial" + System.Convert.ToString(number)) == 0)
		{
		enabled = true;
		GetComponent<tk2dSpriteAnimator>().enabled = true;
		GetComponent<tk2dSprite>().enabled = true;
		}
	}

	void OnBecameInvisible()
	{
		enabled = false;
		GetComponent<tk2dSpriteAnimator>().enabled = false;
		GetComponent<tk2dSprite>().enabled = false;
	}

	void OnTriggerEnter2D(Collider2D collider)
	{
		if(collider.tag == "Player")
		{
			Destroy(gameObject);
		}
	}
}
