/*
 * A falling boss rock driven by a ControllerEnemy: while airborne it plays Fall and pushes down
 * with SpeedFall each frame. Once grounded it disables its collider, stops, plays Die and is
 * destroyed 0.55 seconds later, and checkDie keeps that destruction from being scheduled more than
 * once.
 */
using UnityEngine;
using DG.Tweening;

public class RockFallBoss : MonoBehaviour {
	public float SpeedFall;
	public ControllerEnemy _controller;
	bool checkDie;
	bool fall = true;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		Check ();
	}

	void Check(){
		if (fall) {
			if (_controller.State.IsGrounded == false) {
				GetComponentInChildren<tk2dSpriteAnimator> ().Play ("Fall");
				_controller.SetVerticalForce (SpeedFall);
			} else if (_controller.State.IsGrounded == true) {
				GetComponent<BoxCollider2D> ().enabled = false;
				_controller.SetVerticalForce (0);
				GetComponentInChildren<tk2dSpriteAnimator> ().Play ("Die");
				if (checkDie == false) {
					if (this.gameObject != null) {
						checkDie = true;
						Destroy (this.gameObject, 0.55f);
					}
				}
			}
		}
	}
}
