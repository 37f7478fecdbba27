/*
 * Player sensor of a BrickFrag. A MainCharacter with status above 0 breaks the brick with the
 * longer 0.1 s destroy delay. With status 0, the parent only bumps 0.3 units and back. Any
 * Player-tagged hit also sets checkUp, which BrickFrag's Update turns into a spawned checkUp
 * object.
 */
using UnityEngine;
using DG.Tweening;

public class check_brickfrag : MonoBehaviour {

    // Use this for initialization
    public BrickFrag brick;
    Tweener myAnim;
    public bool checkUp;// gọi giá trị ngoài
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.gameObject.GetComponent<MainCharacter>() != null && collider.tag.Contains("Player") && collider.gameObject.GetComponent<MainCharacter>().status > 0)
        {
            brick.CheckE00 = false;
                brick.BrickFragJump();
        }
        if (collider.gameObject.GetComponent<MainCharacter>() != null && collider.tag.Contains("Player") && collider.gameObject.GetComponent<MainCharacter>().status == 0)
        {
            if (myAnim == null || myAnim.IsPlaying() == false)
            {
                myAnim = transform.parent.DOMoveY(transform.parent.position.y + 0.3f, 0.1f).SetLoops(2, LoopType.Yoyo).SetDelay(0.05f).SetAutoKill().Play();
            }
        }
        if (collider.tag == "Player")
        {
            checkUp = true;
        }
    }
}
