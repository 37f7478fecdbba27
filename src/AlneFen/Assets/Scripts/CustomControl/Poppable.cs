/*
 * Bumps the parent object 0.3 units up and back when a Player-tagged collider enters. Hits are
 * skipped while the previous bump is still playing.
 */
using UnityEngine;
using DG.Tweening;

public class Poppable : MonoBehaviour {

    // Use this for initialization
    Tweener myAnim;
    void Start () {
    }
	void OnTriggerEnter2D(Collider2D other)
    {
        if (myAnim == null || myAnim.IsPlaying() == false)
        {
            if (other.tag == "Player")
            {
                myAnim = transform.parent.DOMoveY(transform.parent.position.y + 0.3f, 0.1f).SetLoops(2, LoopType.Yoyo).SetDelay(0.05f).SetAutoKill().Play();
            }
        }
     }
}
