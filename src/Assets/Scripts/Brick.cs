/*
 * Lets a brick react when a collider tagged Boom or Kill enters its trigger. The brick bumps
 * upward once and spawns the next prefab from its item array, using a counter kept on the shared
 * check_brickdisable component. Separately, Update watches three external checkUp flags and spawns
 * the checkUp prefab at the brick's start position when any of them is raised. The script and its
 * sprite components switch off while the brick is off screen.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class Brick : MonoBehaviour {
	
	tk2dSpriteAnimator animator;
	public GameObject[] item;
	public GameObject checkUp;
	public check_brickdisable CheckBrickDisable;
	public checkColliderEnemy checkEnemy1;
	public checkColliderEnemy checkEnemy2;
	public Vector3 positionStart;
	public bool checkItem;
	Tweener myAnim;

	void Start () {
		animator = GetComponent<tk2dSpriteAnimator>();
		// Captured once, so checkUp spawns always use the brick's resting position, even while a
		// bump tween has it displaced.
		positionStart = GetComponent<Transform> ().position;
	}

	void Update () {
		if (CheckBrickDisable.checkUp == true||checkEnemy1.checkUp==true || checkEnemy2.checkUp==true) {
			Instantiate(checkUp,positionStart,Quaternion.identity);
			// All three flags are cleared together, so one raise of any flag spawns exactly one
			// checkUp object.
			CheckBrickDisable.checkUp = false;
			checkEnemy1.checkUp = false;
			checkEnemy2.checkUp = false;
		}
	}

    public void BrickDisable()
    {

		if (animator != null)
        {
			animator.Play("BrickDisable");
		}
	}

	void OnTriggerEnter2D(Collider2D collider){
		// The x bound keeps the counter a valid index into item. With three items, hits spawn
		// item[0], item[1] and item[2], and after that x is 3 and the brick stops spawning.
		if (collider.tag == "Boom" && CheckBrickDisable.x <= item.Length - 1) {
			// A new bump starts only when none is playing, so overlapping hits don't stack tweens.
			// Each bump rises 0.3 and yoyos back over two 0.1 s loops.
			if (myAnim == null || !myAnim.IsPlaying()) 
			{
				myAnim = transform.DOMoveY(transform.position.y +0.3f, 0.1f).SetLoops(2,LoopType.Yoyo).SetDelay(0.05f).SetAutoKill(true).Play();
			}
			InstantiateIem();
		}
		if (collider.tag == "Kill" && CheckBrickDisable.x <= item.Length - 1) 
		{
			if (myAnim == null || !myAnim.IsPlaying()) 
			{
				myAnim = transform.DOMoveY(transform.position.y +0.3f, 0.1f).SetLoops(2,LoopType.Yoyo).SetDelay(0.05f).SetAutoKill(true).Play();
			}
			InstantiateIem();
		}
	}
	
	public void OnBecameVisible() 
	{
        enabled = true;
        GetComponent<tk2dSpriteAnimator>().enabled = true;
        GetComponent<tk2dSprite>().enabled = true;
	}
	
	public void OnBecameInvisible ()
	{
		// Disabling the script stops Update, so checkUp flags raised while off screen are handled
		// only once the brick is visible again.
		enabled = false;
        GetComponent<tk2dSpriteAnimator>().enabled = false;
        GetComponent<tk2dSprite>().enabled = false;
	}

	public IEnumerator WaitForInstantiate() {
		yield return new WaitForSeconds(.1f);
		var Item = Instantiate(item[CheckBrickDisable.x]);
		// The delayed path places the item 0.2 above the brick's current position. The immediate
		// path in InstantiateIem uses the position unchanged.
		Item.transform.position = new Vector3 (GetComponent<Transform> ().position.x,GetComponent<Transform>().position.y+0.2f, 0);
		CheckBrickDisable.x++;
	}
	public void InstantiateIem(){
		if (checkItem == false) {
			StartCoroutine("WaitForInstantiate");
		} else {
			var Item = Instantiate(item[CheckBrickDisable.x]);
			Item.transform.position = new Vector3 (GetComponent<Transform> ().position.x, GetComponent<Transform>().position.y , 0);
			CheckBrickDisable.x++;
		}
	}

}
