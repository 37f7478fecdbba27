/*
 * A bouncing collectible: it rises 0.4 units over two seconds with DOTween and plays its sound,
 * then at 1.9 seconds starts casting rays each frame and bouncing. FixedUpdate turns the ray hits
 * into Rigidbody2D velocity: ground below relaunches it at (JumpX, JumpY), a wall reverses JumpX
 * and a ceiling pushes it down. Touching the player awards PointsToAdd, spawns a score text and
 * destroys it.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class FlyingLolipop : MonoBehaviour {
	public float JumpY;
	public float JumpX;
	private Tweener myAnim;
	public RaycastHit2D rayCheckRight;
    public RaycastHit2D rayCheckLeft;
	public RaycastHit2D rayCheckUp;
	public RaycastHit2D rayCheckDown01;
    public RaycastHit2D rayCheckDown02;
    public RaycastHit2D rayCheckDown03;
    public RaycastHit2D rayCheckDown04;
    public RaycastHit2D rayCheckDown05;
    public float RayLength;
	public float RayLengthDown;
	public bool startJump;
	public bool InstantiateRayCast;
	public Vector2 force;
	public string CheckItem;
	public AudioClip Sounds;
	public LayerMask LayerMask;
	private bool check;
	private bool checkDie;
	public GameObject textPoint;
	public int PointsToAdd = 1000;

	void Start () {
		if (myAnim == null || !myAnim.IsPlaying()) {
			myAnim = transform.DOMoveY (transform.position.y + 0.4f, 2.0f, false);
		}

		if(Sounds != null)
		{
			PersistentSingleton<SoundsManager>.Instance.PlaySound(Sounds,transform.position);
		}

		// Both fire just before the 2 s rise ends, so rays and bouncing start together.
		Invoke ("StartJump", 1.9f);
		Invoke ("StartRayCast", 1.9f);
	}

	void Update () {
		if (InstantiateRayCast) {

			force = new Vector2(2.0f,JumpY);
			CheckRayCast ();
		}
	}

	void FixedUpdate () {

		// A RaycastHit2D tests true when it hit something. Any of the five ground rays counts as
		// landing, and the velocity is set every physics step while touching.
		if (rayCheckDown01 || rayCheckDown02 || rayCheckDown03 || rayCheckDown04 || rayCheckDown05) {
			if (startJump) {
				GetComponent<Rigidbody2D> ().velocity = new Vector2 (JumpX, JumpY);
			}
		}

		if (rayCheckLeft || rayCheckRight) {
			// check stops the direction flipping again each step while the wall ray still hits,
			// until WaitForCheck clears it after one second. The turn also zeroes vertical speed.
			if(!check && startJump)
			{
				JumpX = -JumpX;
				GetComponent<Rigidbody2D> ().velocity = new Vector2(JumpX,0);
				check = true;
				StartCoroutine("WaitForCheck");
			}		
		}

		if (rayCheckUp) {
			if(startJump)
			{
				GetComponent<Rigidbody2D> ().velocity = new Vector2(JumpX,-1.0f);
			}		
		}
			
	}

	/// <summary>
	/// Draws the ray in the Scene view at the cast length, then returns the Physics2D hit, which is
	/// empty when nothing on mask is within rayDistance.
	/// </summary>
	public static RaycastHit2D CorgiRayCast(Vector2 rayOriginPoint, Vector2 rayDirection, float rayDistance, LayerMask mask, bool debug, Color color)
	{
		Debug.DrawRay (rayOriginPoint, rayDirection * rayDistance, color);
		return Physics2D.Raycast(rayOriginPoint, rayDirection,rayDistance, mask);
	}

	public void CheckRayCast()
	{
		// Side rays start 0.4 out from the centre. The five ground rays sit 0.1 below it at x
		// offsets -0.38, -0.19, 0, 0.19 and 0.38, and the up ray starts 0.2 above.
		Vector2 rayOriginPointRight1 = new Vector2 (transform.position.x + 0.4f, transform.position.y);
		Vector2 rayOriginPointLeft1 = new Vector2 (transform.position.x - 0.4f, transform.position.y); 

		Vector2 rayOriginPointLeftDown01 = new Vector2(transform.position.x,transform.position.y - 0.1f);
		Vector2 rayOriginPointLeftDown02 = new Vector2(transform.position.x -0.38f,transform.position.y - 0.1f);
		Vector2 rayOriginPointLeftDown03 = new Vector2(transform.position.x + 0.38f,transform.position.y - 0.1f);
		Vector2 rayOriginPointLeftDown04 = new Vector2(transform.position.x +0.19f,transform.position.y - 0.1f);
		Vector2 rayOriginPointLeftDown05 = new Vector2(transform.position.x -0.19f,transform.position.y - 0.1f);

		Vector2 rayOriginPointUpShort1 = new Vector2 (transform.position.x , transform.position.y + 0.2f);
		
		rayCheckRight = CorgiRayCast(rayOriginPointRight1, Vector2.right,RayLength, LayerMask, true, Color.yellow);
		rayCheckLeft = CorgiRayCast(rayOriginPointLeft1, -Vector2.right,RayLength, LayerMask, true, Color.yellow);

		rayCheckDown01 = CorgiRayCast(rayOriginPointLeftDown01, -Vector2.up,RayLengthDown, LayerMask, true, Color.red);
		rayCheckDown02 = CorgiRayCast(rayOriginPointLeftDown02, -Vector2.up,RayLengthDown, LayerMask, true, Color.red);
		rayCheckDown03 = CorgiRayCast(rayOriginPointLeftDown03, -Vector2.up,RayLengthDown, LayerMask, true, Color.red);
		rayCheckDown04 = CorgiRayCast(rayOriginPointLeftDown04, -Vector2.up,RayLengthDown, LayerMask, true, Color.red);
		rayCheckDown05 = CorgiRayCast(rayOriginPointLeftDown05, -Vector2.up,RayLengthDown, LayerMask, true, Color.red);

		rayCheckUp = CorgiRayCast(rayOriginPointUpShort1, Vector2.up,RayLength, LayerMask, true, Color.red);
	}

	public void StartJump()
	{
		startJump = true;
	}

	public void StartRayCast()
	{
		InstantiateRayCast = true;
	}

	IEnumerator WaitForCheck()
	{
		yield return new WaitForSeconds (1.0f);
		check = false;
	}

	void OnTriggerEnter2D(Collider2D collider) {
		// checkDie keeps a second player trigger from awarding points again before Destroy takes
		// effect. The text is set on the textPoint prefab before it is cloned 0.8 above.
		if(collider.tag == "Player" && !checkDie)
		{
			checkDie = true;
			PersistentSingleton<GameManager>.Instance.AddPoints(PointsToAdd);
			textPoint.GetComponent<MoveText>().SetText(PointsToAdd);
			Vector3 createPos = new Vector3(transform.position.x ,transform.position.y + 0.8f,transform.position.z);
			Instantiate(textPoint,createPos,Quaternion.identity);
			Destroy (this.gameObject);
		}
	}


}
