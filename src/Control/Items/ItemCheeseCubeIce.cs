/*
 * Spawned item that hops along the ground. It plays its sound, then after 0.2 seconds allows
 * jumping and starts casting five short rays downward; after one second it adds rays to the right,
 * left and up. Update refreshes the stored ray hits each frame, and FixedUpdate reads them to set
 * the Rigidbody2D velocity: relaunch when any down ray touches LayerMask, reverse horizontal
 * direction on a side hit, and push down on a ceiling hit. A Player touch awards points once,
 * shows a score text and destroys the item.
 */
using UnityEngine;
using System.Collections;
public class ItemCheeseCubeIce : MonoBehaviour {
	
	public float JumpY;
	public float JumpX;
	public RaycastHit2D rayCheckRight;
	public RaycastHit2D rayCheckLeft;
	public RaycastHit2D rayCheckUp;
	public RaycastHit2D rayCheckDown01;
	public RaycastHit2D rayCheckDown02;
	public RaycastHit2D rayCheckDown03;
	public RaycastHit2D rayCheckDown04;
	public RaycastHit2D rayCheckDown05;
	public float
	RayLength,
	RayLengthDown;
	public bool 
	startJump,
	InstantiateRayCastDown,
	InstantiateRayCastLRUp;
	public Vector2 force;

	public string CheckItem;
	public AudioClip Sounds;

	public LayerMask LayerMask;

	bool check;

	public GameObject textPoint;
	bool checkDie;
	public int PointsToAdd = 1000;

	void Start() {
		if(Sounds != null)
		{
			PersistentSingleton<SoundsManager>.Instance.PlaySound(Sounds, transform.position);
		}
		// The delays set the start-up order: jumping and ground checks begin together at 0.2 s,
		// while wall and ceiling rays are not cast until 1 s, so no direction flip can happen
		// during the first second.
		Invoke("StartJump",0.2f);
		Invoke("StartRayCastDown",0.2f);
		Invoke("StartRayCastLRUp",1f);
	}

	void Update() {
		if(InstantiateRayCastDown)
		{
			force = new Vector2 (2,JumpY);
			CheckRayCastDown();
		}
		if(InstantiateRayCastLRUp)
		{
			CheckRayCastLRUp();
		}
	}
	void FixedUpdate()
	{
		// A RaycastHit2D converts to true only when it hit a collider. So while any of the five
		// down rays touches ground, every physics step resets velocity to (JumpX, JumpY), which
		// gives a repeated bounce.
		if(rayCheckDown01 || rayCheckDown02 || rayCheckDown03 || rayCheckDown04 || rayCheckDown05)
		{
			if(startJump)
			{
				GetComponent<Rigidbody2D>().velocity = new Vector2 (JumpX,JumpY);
			}
		}

		if(rayCheckLeft || rayCheckRight)
		{
			// check blocks further flips for one second through WaitForCheck; without it, a ray
			// that keeps touching the wall would flip JumpX back and forth on every step.
			if(!check && startJump)
			{
				JumpX = -JumpX;
				GetComponent<Rigidbody2D>().velocity = new Vector2 (JumpX,0);
				
				check = true;
				StartCoroutine("WaitForCheck");
			}
		}
		if(rayCheckUp && startJump)
		{
			GetComponent<Rigidbody2D>().velocity = new Vector2 (JumpX,-1);
		}
	}
	public static RaycastHit2D CorgiRayCast(Vector2 rayOriginPoint, Vector2 rayDirection, float rayDistance, LayerMask mask, bool debug, Color color)
	{	
		Debug.DrawRay(rayOriginPoint,rayDirection*rayDistance,color);
		return Physics2D.Raycast(rayOriginPoint,rayDirection,rayDistance,mask);
	}

	public void CheckRayCastDown()
	{
		Vector2 rayOriginPointDown = new Vector2(transform.position.x,transform.position.y-0.1f);
		// Down rays start 0.1 below the pivot at x offsets -0.34, -0.19, 0, +0.17 and +0.34, which
		// spreads ground detection across the item's width.
		Vector2 rayOriginPointDown02 = new Vector2(transform.position.x-0.34f,transform.position.y-0.1f);
		Vector2 rayOriginPointDown03 = new Vector2(transform.position.x+0.34f,transform.position.y-0.1f);

		Vector2 rayOriginPointDown04 = new Vector2(transform.position.x+0.17f,transform.position.y-0.1f);
		Vector2 rayOriginPointDown05 = new Vector2(transform.position.x-0.19f,transform.position.y-0.1f);

		rayCheckDown01 = CorgiRayCast(rayOriginPointDown, -Vector2.up,RayLengthDown, LayerMask, true, Color.red);
		rayCheckDown02 = CorgiRayCast(rayOriginPointDown02,-Vector2.up,RayLengthDown, LayerMask, true, Color.red);
		rayCheckDown03 = CorgiRayCast(rayOriginPointDown03,-Vector2.up,RayLengthDown, LayerMask, true, Color.red);
		rayCheckDown04 = CorgiRayCast(rayOriginPointDown04, -Vector2.up,RayLengthDown, LayerMask, true, Color.red);
		rayCheckDown05 = CorgiRayCast(rayOriginPointDown05, -Vector2.up,RayLengthDown, LayerMask, true, Color.red);
	}

	public void CheckRayCastLRUp()
	{
		Vector2 rayOriginPointRight = new Vector2(transform.position.x+0.4f,transform.position.y);
		Vector2 rayOriginPointLeft = new Vector2(transform.position.x-0.4f,transform.position.y);
		Vector2 rayOriginPointUp = new Vector2(transform.position.x,transform.position.y+0.2f);

		rayCheckRight = CorgiRayCast(rayOriginPointRight,Vector2.right,RayLength, LayerMask, true, Color.yellow);
		rayCheckLeft = CorgiRayCast(rayOriginPointLeft,-Vector2.right,RayLength, LayerMask, true, Color.yellow);
		rayCheckUp = CorgiRayCast(rayOriginPointUp, Vector2.up,RayLength, LayerMask, true, Color.red);
	}

	public void StartJump()
	{
		startJump = true;
	}
	public void StartRayCastDown()
	{
		InstantiateRayCastDown = true;
	}
	public void StartRayCastLRUp()
	{
		InstantiateRayCastLRUp = true;
	}
	IEnumerator WaitForCheck()
	{
		yield return new WaitForSeconds(1);
		check = false;
	}

	void OnTriggerEnter2D(Collider2D collider) {
		if (collider.tag == "Player") {
			
			if (!checkDie) {
				checkDie = true;
				PersistentSingleton<GameManager>.Instance.AddPoints(PointsToAdd);

				textPoint.GetComponent<MoveText>().SetText(PointsToAdd);

				Vector3 temppos = new Vector3(transform.position.x, transform.position.y + 0.8f, transform.position.z);
				Instantiate(textPoint, temppos, Quaternion.identity);

				Destroy (gameObject);
			}
		}
	}
}
