/*
 * A walking fire enemy with gravity set to zero. It plays FireBar until its controller reports a
 * left or right collision, then stops the walker, plays FireDie and destroys itself 0.35 seconds
 * later. Touching the Player destroys it after 0.1 seconds.
 */
using UnityEngine;

public class FireEnemyE8Ice : MonoBehaviour {
	public AISimpleWalk aiSimpleWalk;
	public ControllerEnemy _controller;
	bool fireBar , fireDie;
	RaycastHit2D rayR , rayL;
	public LayerMask LayerMask;
	bool checkDie;
	public float RayLenght = 0.6f;
	// Use this for initialization
	void Start () {
		fireBar = true;
		_controller.Gravity = 0;
	}
	
	// Update is called once per frame
	void Update () {
		if (_controller.State.IsCollidingLeft|| _controller.State.IsCollidingRight) {
			aiSimpleWalk.SetSpeedRun(0);
			fireDie = true;
			fireBar = false;
		}
		Check ();
	}
	void Check()
	{
		if (fireBar)
			GetComponentInChildren<tk2dSpriteAnimator> ().Play ("FireBar");
		else if (fireDie) {
			GetComponentInChildren<tk2dSpriteAnimator>().Play("FireDie");
			aiSimpleWalk.SetSpeedRun(0);
			// checkDie keeps the delayed Destroy from being scheduled again on each later frame
			// while FireDie plays.
			if(!checkDie)
			{
				checkDie= true;
				Destroy(gameObject , 0.35f);
			}
		}
	}
	void CheckRayCast()
	{
		Vector2 RayCast = new Vector2(transform.position.x,transform.position.y);
		rayR = CorgiRayCast (RayCast, Vector2.right, RayLenght, LayerMask, true, Color.black);
		rayL = CorgiRayCast (RayCast, Vector2.left, RayLenght, LayerMask, true, Color.black);
		if (rayL || rayR) {
			fireBar = false;
			fireDie = true;
		}
	}
	void OnTriggerEnter2D(Collider2D collider)
	{
		if (collider.tag == "Player") {
			Destroy(gameObject,0.1f);
		}
	}
	/// <summary>
	/// Draws the ray whatever the debug flag is and returns the first hit on the masked layers
	/// within rayDistance.
	/// </summary>
	static public RaycastHit2D CorgiRayCast(Vector2 rayOriginPoint,Vector2 rayDirection,float rayDistance,LayerMask mask,bool debug, Color color)
	{
		Debug.DrawRay(rayOriginPoint , rayDirection * rayDistance, color);
		return Physics2D.Raycast(rayOriginPoint,rayDirection,rayDistance,mask);
	}
}
