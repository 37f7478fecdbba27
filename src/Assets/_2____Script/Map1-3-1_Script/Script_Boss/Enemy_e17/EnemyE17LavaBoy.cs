/*
 * Bobs a sprite up and back down with a DOTween yoyo tween on a frame-counted cycle, and shows it
 * upside down from the top of each jump until it is back at its start height. Once a main
 * projectile hits it, it plays the die animation, pauses the tween and lets physics drop it before
 * destroying it. While off screen the script and sprite are switched off, which also stops the
 * frame count.
 */
using UnityEngine;
using DG.Tweening;

public class EnemyE17LavaBoy : MonoBehaviour
{
    Tweener myAnim;
    public float domovey;
    public int duringtime;
    public bool check = false;
    public float startPosition;
    public int timeHold;
    public bool pauseJump = false;
    int x;
    int checkTime;
    private tk2dSpriteAnimator animator;
    void Start()
    {
        animator = GetComponent<tk2dSpriteAnimator>();
        startPosition = GetComponent<Transform>().position.y;
        x = 0;
        // Begins five frames short of a full cycle, so the first jump comes five frames in;
        // timeHold 1 and duringtime 1 give a 135-frame cycle with the count starting at 130.
        checkTime = (45 * (timeHold + duringtime * 2))-5;
    }

    // Update is called once per frame
    void Update()
    {
        checkTime++;	
        if (checkTime % (45 * (timeHold + duringtime * 2)) == 0)
            E17Jump();
        if (pauseJump)
        {
            animator.Play("Die");
			myAnim.Pause();
            GetComponent<Rigidbody2D>().isKinematic = false;
            Destroy(gameObject, 2f);
        }
        if (GetComponent<Transform>().position.y >= startPosition + domovey - 0.002f)
            check = true;
        if (GetComponent<Transform>().position.y == startPosition)
            check = false;
        if (check)
            GetComponent<Transform>().localScale = new Vector2(1, -1);
        else
            GetComponent<Transform>().localScale = new Vector2(1, 1);
    }
    void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.tag == "ProjectileMain")
            pauseJump = true;
    }

    void E17Jump()
    {
      
        if (myAnim == null || !myAnim.IsPlaying())
        myAnim = transform.DOMoveY(transform.position.y + domovey, duringtime, false).SetLoops(2, LoopType.Yoyo).SetDelay(0.05f).Play().SetAutoKill(true);
    }
	public void OnBecameVisible(){
		enabled = true;
		GetComponent<tk2dSpriteAnimator> ().enabled =  true;
		GetComponent<tk2dSprite> ().enabled = true;
	}
	
	public void OnBecameInvisible(){
		enabled = false;
		GetComponent<tk2dSpriteAnimator> ().enabled =  false;
		GetComponent<tk2dSprite> ().enabled = false;
	}
}
