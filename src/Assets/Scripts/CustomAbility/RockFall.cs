/*
 * A rock hangs until the player comes near, then drops and breaks when it lands. Each frame Update
 * first casts five short downward rays under the rock; if any hits, the rock plays Die, turns
 * kinematic and is destroyed half a second later. Separately, once the player is within distanceX
 * horizontally and not more than distanceY below the rock, it plays Ready, and TimeThrow seconds
 * later Fall makes the Rigidbody2D dynamic. Going off screen disables this script and its sprite
 * components, which pauses both checks.
 */
using UnityEngine;
using DG.Tweening;

public class RockFall : MonoBehaviour {
	public RaycastHit2D rayCheckDown01;
	public RaycastHit2D rayCheckDown02;
	public RaycastHit2D rayCheckDown03;
	public RaycastHit2D rayCheckDown04;
	public RaycastHit2D rayCheckDown05;

	public float RayLengthDown;
	public GameObject Mainchar;
	public tk2dSpriteAnimator animator;

	public float distanceX;
	public float distanceY;
	public bool Die;
	public bool Ready;
	public float TimeThrow;
	public LayerMask LayerMask;
	// Use this for initialization
	void Start () {
		Mainchar = GameObject.FindGameObjectWithTag ("Player");
		animator = GetComponent<tk2dSpriteAnimator> ();
	}
	
	// Update is called once per frame
	void Update () {
		CheckRayCastDown ();
		// A RaycastHit2D converts to true when it hit a collider; the Die flag makes the break
		// sequence run only once.
		if (rayCheckDown01 || rayCheckDown02 || rayCheckDown03 || rayCheckDown04 || rayCheckDown05) {
			if (Die==false) {
				animator.Play ("Die");
				Die = true;
				GetComponent<Rigidbody2D> ().isKinematic = true;
				gameObject.layer = LayerMask.NameToLayer ("Default");
				Destroy (gameObject,0.5f);
			}	
		}	
		if (Mathf.Abs(transform.position.x - Mainchar.transform.position.x )<= distanceX && Ready == false) {
			// This difference is not absolute: a rock below the player gives a negative value,
			// which also passes.
			if (transform.position.y - Mainchar.transform.position.y <= distanceY) {
				animator.Play ("Ready");
				Ready = true;
				Invoke ("Fall",TimeThrow);
			}
		}
	}

	void Fall(){
		animator.Play ("Fall");
		GetComponent<Rigidbody2D> ().isKinematic = false;
	}

	public static RaycastHit2D CorgiRayCast(Vector2 rayOriginPoint, Vector2 rayDirection, float rayDistance, LayerMask mask,bool debug,Color color)
	{
		Debug.DrawRay(rayOriginPoint,rayDirection*rayDistance,color);
		return Physics2D.Raycast (rayOriginPoint, rayDirection, rayDistance, mask);
	}


	/// <summary>
	/// Rays start 0.1 below the pivot at x offsets -0.34, -0.19, 0, +0.17 and +0.34, each
	/// RayLengthDown long and tested against LayerMask.
	/// </summary>
	public void CheckRayCastDown(){
		Vector2 rayDown = new Vector2 (transform.position.x, (transform.position.y - 0.1f));
		Vector2 rayDown02 = new Vector2 (transform.position.x-0.34f, (transform.position.y - 0.1f));
		Vector2 rayDown03 = new Vector2 (transform.position.x + 0.34f, (transform.position.y - 0.1f));
		Vector2 rayDown04 = new Vector2 (transform.position.x + 0.17f, (transform.position.y - 0.1f));
		Vector2 rayDown05 = new Vector2 (transform.position.x - 0.19f, (transform.position.y - 0.1f));
		//down
		rayCheckDown01 = CorgiRayCast (rayDown, Vector2.down, RayLengthDown, LayerMask, true, Color.red);
		rayCheckDown02 = CorgiRayCast (rayDown02, Vector2.down, RayLengthDown, LayerMask, true, Color.red);
		rayCheckDown03 = CorgiRayCast (rayDown03, Vector2.down, RayLengthDown, LayerMask, true, Color.red);
		rayCheckDown04 = CorgiRayCast (rayDown04, Vector2.down, RayLengthDown, LayerMask, true, Color.red);
		rayCheckDown05 = CorgiRayCast (rayDown05, Vector2.down, RayLengthDown, LayerMask, true, Color.red);
  }

    public void OnBecameVisible()
    {
        enabled = true;
        GetComponent<tk2dSpriteAnimator>().enabled = true;
        GetComponent<tk2dSprite>().enabled = true;

    }

    public void OnBecameInvisible()
    {
        enabled = false;
        GetComponent<tk2dSpriteAnimator>().enabled = false;
        GetComponent<tk2dSprite>().enabled = false;

    }

}
