/*
 * Stops a moving projectile when either of two short raycasts finds the masked layers or when it
 * touches the player. It plays a FireDie animation and destroys itself shortly after.
 */
using UnityEngine;

public class projectileSnake : MonoBehaviour {

	private tk2dSpriteAnimator animator;

	public RaycastHit2D RayCheckLR;
	public RaycastHit2D RayCheckUD;
	public float RayLength;

	public bool checkGround;

	public LayerMask LayerMask;



	// Use this for initialization
	void Start () {
		
		animator = GetComponent<tk2dSpriteAnimator> ();
	}
	
	// Update is called once per frame
	void Update () {
		CheckRayCast ();
		// A RaycastHit2D is true when it hit a collider. checkGround makes this run only once, and
		// the layer and tag change keep tag-based checks from matching the dying projectile.
		if (RayCheckLR || RayCheckUD) {
			if (!checkGround) {
				animator.Play ("FireDie");
				GetComponent<Rigidbody2D> ().velocity = new Vector3 (0, 0, 0);
				Destroy (gameObject, 0.5f);
                checkGround = true;
                gameObject.layer = LayerMask.NameToLayer("Default");
                gameObject.tag = "Untagged";
            }
		}
	}

	/// <summary>
	/// Draws the ray in the editor, then returns the first hit within rayDistance on the mask.
	/// </summary>
	public static RaycastHit2D CorgiRayCast(Vector2 rayOriginPoint, Vector2 rayDirection, float rayDistance, LayerMask mask, bool debug, Color color)
	{
		// we launch our raycast
		Debug.DrawRay(rayOriginPoint, rayDirection * rayDistance, color);
		return Physics2D.Raycast(rayOriginPoint, rayDirection, rayDistance, mask);
	}

	public void CheckRayCast () {

		// Both rays start 0.2 behind the centre, left and below, so they cross the projectile's
		// own position.
		Vector2 gizmoRayOriginPointLR = new Vector2 (transform.position.x - 0.2f, transform.position.y);
		Vector2 gizmoRayOriginPointUD = new Vector2 (transform.position.x, transform.position.y - 0.2f);

		RayCheckLR = CorgiRayCast (gizmoRayOriginPointLR, Vector2.right, RayLength, LayerMask, true, Color.yellow);
		RayCheckUD = CorgiRayCast (gizmoRayOriginPointUD, Vector2.up, RayLength, LayerMask, true, Color.yellow);

	}
	void OnTriggerEnter2D(Collider2D collider) {
		if (collider.tag == "Player") {
			animator.Play ("FireDie");
			GetComponent<Rigidbody2D>().velocity = new Vector3 (0, 0, 0);
			Destroy (gameObject, 1);
		}
	}

}
