/*
 * Launches a fire bar once with a jump force and plays its bar animation. It disappears after 2 s,
 * or 0.2 s after touching the player, when the death animation plays.
 */
using UnityEngine;
using System.Collections;

public class FireEnemyE10 : MonoBehaviour {

	public ControllerEnemy _controller;

	bool FireBar;
	bool FireDie;
	public Vector2 Speed;
	// Use this for initialization
	void Start () {
		FireBar = true;
		Run ();
		Destroy (gameObject, 2f);
	}
	
	// Update is called once per frame
	void Update () {
		if (AnimationFireBar () == false) {
			AnimationFireDie ();
		}
	}

	private void Run()
	{
		if (FireDie == true) {
			return;
		}

		if (FireBar == true) {
			// Uses the same launch as FireBoom.Run, y = sqrt(Speed.y * |Gravity|). Speed is set by
			// the spawner after Instantiate, which happens before Start runs.
			_controller.SetForce (new Vector2 (Speed.x, Mathf.Sqrt (Speed.y * Mathf.Abs (_controller.Gravity))));
		}
	}
		
	private bool AnimationFireBar(){
		if (FireBar == true) {
			GetComponentInChildren<tk2dSpriteAnimator> ().Play ("FireBar");
			return true;
		}
		return false;
	}

	private void AnimationFireDie(){
		if (FireDie == true) {
			GetComponentInChildren<tk2dSpriteAnimator> ().Play ("FireDie");
			StartCoroutine ("WaitForDie");
		}
	}
	IEnumerator WaitForDie()
	{
		yield return new WaitForSeconds (0.2f);
		Destroy (gameObject);
	}

	void OnTriggerEnter2D(Collider2D collider){
		if (collider.tag == "Player") {
			FireDie = true;
			FireBar = false;
		}
	}
}
