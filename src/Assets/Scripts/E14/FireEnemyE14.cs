/*
 * A projectile that moves at a set velocity and plays its Fire animation until a raycast hit or a
 * Player contact marks it as dying. Each frame, Update casts four short rays and lets Run pick the
 * velocity from the current flags. It then plays Fire, or Die once Fire is false. Start is the
 * only place that sets Fire to true; Run and OnTriggerEnter2D clear Fire and set Die.
 */
using UnityEngine;
using System.Collections;

public class FireEnemyE14 : MonoBehaviour {
	public Vector2 velocity;
	bool Fire, Die;

	RaycastHit2D rayCheckRight;
	RaycastHit2D rayCheckLeft;
	RaycastHit2D rayCheckDown;
	RaycastHit2D rayCheckUp;
	bool checkEnemy;
	public LayerMask LayerMask;
	float RayLength = 0.4f;
	// Use this for initialization
	void Start () {
		Fire = true;
		// Sets the object to layer index 12 at start, replacing the layer chosen in the scene.
		gameObject.layer = 12;
	}
	
	// Update is called once per frame
	void Update () {
		CheckRayCast ();
		Run ();
		// AnimationDie runs only when Fire is false. While Die stays true, it replays Die and
		// starts another WaitForDie each frame until the first one destroys the object after 0.3
		// seconds.
		if(!AnimationFire())
			AnimationDie ();
	}
	public void CheckRayCast()
	{
		Vector2 CheckRayCast = new Vector2(transform.position.x,transform.position.y);
		rayCheckRight = CorgiRayCast (CheckRayCast, Vector2.right, RayLength, LayerMask, true, Color.yellow);
		rayCheckLeft = CorgiRayCast (CheckRayCast , Vector2.left , RayLength , LayerMask , true, Color.yellow);
		rayCheckDown = CorgiRayCast (CheckRayCast, Vector2.down, RayLength, LayerMask, true, Color.red);
		rayCheckUp = CorgiRayCast(CheckRayCast, Vector2.up, RayLength, LayerMask, true, Color.red);
	}
	/// <summary>
	/// Draws the ray for the current frame whatever the debug flag is. It returns the first hit on
	/// the masked layers within rayDistance, and the hit tests as true only when a collider was
	/// found.
	/// </summary>
	static public RaycastHit2D CorgiRayCast(Vector2 rayOriginPoint,Vector2 rayDirection,float rayDistance,LayerMask mask,bool debug, Color color)
	{
		Debug.DrawRay(rayOriginPoint , rayDirection * rayDistance, color);
		return Physics2D.Raycast(rayOriginPoint,rayDirection,rayDistance,mask);
	}
	bool AnimationFire()
	{
		if (Fire) {
			GetComponentInChildren<tk2dSpriteAnimator> ().Play ("Fire");
			return true;
		} else
			return false;
	}
	void AnimationDie()
	{
		if (Die) {
			GetComponentInChildren<tk2dSpriteAnimator> ().Play ("Die");
			StartCoroutine ("WaitForDie");
		}
	}
	IEnumerator WaitForDie()
	{
		yield return new WaitForSeconds (0.3f);
		Destroy (gameObject);
	}
	void Run()
	{
		// Once dying, velocity is no longer set here, so the body keeps the velocity it was given
		// on the frame it died.
		if (Die) {
			return;
		}
	
		// A hit left, right or up, or a Player contact, reverses x and halves both components:
		// velocity (4, 2) becomes (-2, 1).
		if (rayCheckLeft || rayCheckRight || rayCheckUp ||checkEnemy) {
			Fire = false;
			Die = true;
			GetComponent<Rigidbody2D> ().velocity = new Vector2 (-velocity.x / 2, velocity.y / 2);
		}
		// A hit below keeps x and flips y at half speed: (4, 2) becomes (2, -1). When both
		// branches match, this one sets the final velocity.
		if (rayCheckDown) {
			Fire = false;
			Die = true;
			GetComponent<Rigidbody2D> ().velocity = new Vector2 (velocity.x / 2, -velocity.y / 2);
		}
		if (Fire) {
			Die = false;
			GetComponent<Rigidbody2D> ().velocity = new Vector2 (velocity.x, velocity.y);
		}
	}
	public void OnTriggerEnter2D(Collider2D collider2D)
	{
		if (collider2D.tag == "Player") {
			Die = true;
			Fire = false;
			checkEnemy = true;
		}
	}
}
