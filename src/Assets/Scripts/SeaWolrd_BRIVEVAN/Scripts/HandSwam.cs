/*
 * A spawner with a two-phase animation: Hand1 plays for one second, then Hand2 takes over and
 * spawns one Swam at the spawner's position. Once the player is within ranger on x, it spawns one
 * Hand 3 seconds later, offset by (1.07, 5.1). The object destroys itself after 10 seconds.
 */
using UnityEngine;
using System.Collections;

public class HandSwam : MonoBehaviour {
	bool hand1, hand2;
	public GameObject Swam, Hand;
	bool checkSwam;
	Transform player;
	public float ranger;
	bool checkHand;
	// Use this for initialization
	void Start () {
		GameObject playerGameObject = GameObject.FindGameObjectWithTag("Player");
		
		if(playerGameObject == null){
			Debug.LogError("Couldn't find an object with tag 'Player'");
			return;
		}
		player = playerGameObject.transform; 
		hand1 = true;
		Destroy (gameObject, 10);
	}
	
	// Update is called once per frame
	void Update () {
		if (hand1) {
			GetComponentInChildren<tk2dSpriteAnimator> ().Play ("Hand1");
			// While hand1 is true, each frame starts another WaitForHand1; the first one to finish
			// switches to the Hand2 phase.
			StartCoroutine("WaitForHand1");
		}
		if (hand2) {
			GetComponentInChildren<tk2dSpriteAnimator> ().Play ("Hand2");
			// checkSwam and checkHand make each spawn happen only once per object.
			if(!checkSwam)
			{
				checkSwam= true;
				Invoke("Fire" , 0);
			}
			if(Mathf.Abs(transform.position.x - player.position.x) < ranger && !checkHand)
			{
				checkHand = true;
				Invoke("HandBig" , 3);
			}
		}
	}
	
	public void HandBig()
	{
		Vector2 vector = new Vector2 (transform.position.x + 1.07f, transform.position.y + 5.1f);
		Instantiate (Hand, vector, Quaternion.identity);
	}
	public void Fire()
	{
		Vector2 vector = new Vector2 (transform.position.x, transform.position.y);
		Instantiate (Swam, vector, Quaternion.identity);
	}
	IEnumerator WaitForHand1()
	{
		yield return new WaitForSeconds(1f);
		hand1 = false;
		hand2 = true;
	}
}
