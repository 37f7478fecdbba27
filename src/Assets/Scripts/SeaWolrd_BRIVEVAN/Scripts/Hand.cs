/*
 * A spawned hand that lives two seconds. Each frame, its Rigidbody2D is kinematic while a 0.8-unit
 * downward ray hits the masked layers, so gravity and forces stop acting on it while something is
 * below, and it is dynamic again otherwise.
 */
using UnityEngine;

public class Hand : MonoBehaviour {
	
	public LayerMask LayerMask;
	RaycastHit2D rayDown;
	public float speed;
	float RayLength = 0.8f;
	void Start () {
		Destroy(gameObject, 2);
	}
	
	void Update () {
		CheckRayCast ();
		if (rayDown) {
			GetComponent<Rigidbody2D>().isKinematic = true;
		}
		else
			GetComponent<Rigidbody2D>().isKinematic = false;
		}
	
	public void CheckRayCast()
	{
		Vector2 RayCast = new Vector2(transform.position.x,transform.position.y);
		rayDown = CorgiRayCast (RayCast, Vector2.down, RayLength, LayerMask, true, Color.red);
	}
	static public RaycastHit2D CorgiRayCast(Vector2 rayOriginPoint,Vector2 rayDirection,float rayDistance,LayerMask mask,bool debug, Color color)
	{
		Debug.DrawRay(rayOriginPoint , rayDirection * rayDistance, color);
		return Physics2D.Raycast(rayOriginPoint,rayDirection,rayDistance,mask);
	}
}
