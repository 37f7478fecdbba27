/*
 * When a falling player enters the trigger, the parent dips 0.3 units and returns. This is a
 * DOTween yoyo of two 0.1 s loops that starts after 0.05 s.
 */
using UnityEngine;
using DG.Tweening;
public class CloudTransfer : MonoBehaviour {
    Tweener myAnim;
	// Use this for initialization
	void Start () {
		
	}
	
    void OnTriggerEnter2D (Collider2D collider)
    {
        // The guard keeps a new tween from starting while one is still playing.
        if (myAnim == null || !myAnim.IsPlaying())
        {
            if (collider.tag == "Player"&&collider.gameObject.GetComponent<MainCharacter>()._controller.State.IsFalling)
            {
                myAnim = transform.parent.DOMoveY(transform.parent.position.y - 0.3f, 0.1f).SetLoops(2, LoopType.Yoyo).SetDelay(.05f).SetAutoKill(true).Play();
            }
        }
    }
}
