/*
 * Plays the "Jump" animation on demand; Jump needs Start to have cached the animator first.
 */
using UnityEngine;

public class JumpPlatform : MonoBehaviour {
	tk2dSpriteAnimator animator;
	// Use this for initialization
	void Start () {
		animator = GetComponent<tk2dSpriteAnimator>();
	}
	
	public void Jump(){
		animator.Play("Jump");
	}
}
