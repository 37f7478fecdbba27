/*
 * Moves a fire shot at a fixed velocity until it touches a wall, the ground or the player, then
 * plays a short death animation and destroys itself. Each frame Update casts the rays, Run picks
 * the velocity from their hits, and then either Fire plays or, once Fire is cleared, Die plays.
 */
using UnityEngine;
using System.Collections;

public class FireEnemyBossB03 : MonoBehaviour {
	public Vector2 velocity ;

	private bool Fire;
	private bool Die;

	RaycastHit2D rayCheckRight;
	RaycastHit2D rayCheckLeft;
	RaycastHit2D rayCheckDown;
	/// <summary>
	/// Empty by default, so the rays hit nothing until layers are set in the Inspector.
	/// </summary>
	public LayerMask LayerMask = (LayerMask)0;
	private float RayLength = 0.4f;
	bool checkEnemy;
	// Use this for initialization
	void Start () {
		Fire = true;
	}
	
	// Update is called once per frame
	void Update () {
		CheckRayCast ();
		Run ();
		if (AnimationFire () == false) {
			AnimationDie ();
		}
	}

	public void CheckRayCast(){
		Vector2 rayOriginPoint = new Vector2 (transform.position.x, transform.position.y);
		rayCheckRight = CorgiRayCast(rayOriginPoint, Vector2.right, RayLength, LayerMask, true, Color.yellow);
		rayCheckLeft = CorgiRayCast(rayOriginPoint, -Vector2.right, RayLength, LayerMask, true, Color.yellow);
		rayCheckDown = CorgiRayCast(rayOriginPoint, -Vector2.up, RayLength, LayerMask, true, Color.red);
	}
		
	public static RaycastHit2D CorgiRayCast(Vector2 rayOriginPoint, Vector2 rayDirection, float rayDistance, LayerMask mask, bool debug, Color color){
		Debug.DrawRay(rayOriginPoint, rayDirection * rayDistance, color);
		return Physics2D.Raycast(rayOriginPoint, rayDirection, rayDistance, mask);
	}

	private bool AnimationFire(){
		if (Fire == true) {
			GetComponentInChildren<tk2dSpriteAnimator> ().Play ("Fire");
			return true;
		}
		return false;
	}

	private void AnimationDie(){
		if (Die == true) {
			// Runs every frame while Die holds and starts a new WaitForDie each time; the first
			// one destroys the object 0.3 s after death.
			gameObject.layer = 10;
			GetComponentInChildren<tk2dSpriteAnimator> ().Play ("Die");
			StartCoroutine ("WaitForDie");
		}
	}

	IEnumerator WaitForDie()
	{
		yield return new WaitForSeconds (0.3f);
		Destroy (gameObject);
	}

	/// <summary>
	/// A side hit reverses and halves x and halves y, so a velocity of (4, 2) becomes (-2, 1). A
	/// ground hit gives (2, -1) and wins if both rays hit. Once Die is set, the early return leaves
	/// the velocity alone, so a player touch keeps the current motion.
	/// </summary>
	private void Run(){
		if (Die == true) {
			return;
		}
		if ( rayCheckLeft == true || rayCheckRight == true || checkEnemy == true) {
			Fire = false;
			Die = true;
			GetComponent<Rigidbody2D> ().velocity = new Vector2 (-velocity.x / 2, velocity.y/2);
		}
		if (rayCheckDown == true) {
			Fire = false;
			Die = true;
			GetComponent<Rigidbody2D> ().velocity = new Vector2 (velocity.x / 2, -velocity.y/2);
		}
		if (Fire == true) {
			Die = false;
			GetComponent<Rigidbody2D> ().velocity = new Vector2 (velocity.x, velocity.y);
		}
	}
	public void OnTriggerEnter2D(Collider2D collider2D){
		if (collider2D.tag == "Player") {
			Die = true;
			Fire = false;
			checkEnemy = true;
		}
	}

}
