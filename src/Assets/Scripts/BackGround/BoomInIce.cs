/*
 * Spawned explosion that plays the Boom3 animation and sound, turns on its box collider so it can
 * hit things, and removes itself after half a second.
 */
using UnityEngine;

public class BoomInIce : MonoBehaviour {

	tk2dSpriteAnimator animator;
    public AudioClip soundBoom;
	void Start () {
		animator = GetComponent<tk2dSpriteAnimator> ();
		animator.Play ("Boom3");
        PersistentSingleton<SoundsManager>.Instance.PlaySound(soundBoom, transform.position);
        GetComponent<BoxCollider2D> ().enabled = true;
		Destroy (gameObject, .5f);
	}
}
