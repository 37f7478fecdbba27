/*
 * A moving emitter leaves a trail of RockFallChil copies as it slides sideways. Start stores the
 * origin and sets controller gravity to zero, and external code picks a direction through SetRight
 * or SetLeft. Each frame Check pushes the controller and spawns one copy whenever the distance
 * from the origin passes the next multiple of 0.73. It destroys itself when it touches a wall on
 * its side of travel.
 */
using UnityEngine;
using DG.Tweening;

public class RockFallBossParent : MonoBehaviour {
	public GameObject RockFallChil;
	public float speed;
	public ControllerEnemy _controller;
	public bool right;
	public bool left;
	Vector3 startPos;
	bool checkLeftRight;
	RaycastHit2D rayLeft;
	RaycastHit2D rayRight;
	public float rayLenght;
	public LayerMask layerMask;
	int i;
	// Use this for initialization
	void Start () {
		startPos = transform.position;
		_controller.Gravity = 0;
	}
	
	// Update is called once per frame
	void Update () {
		Raycast ();
		Check ();
	}

	void Raycast (){
		Vector2 rayoLeftRight = new Vector2 (transform.position.x, transform.position.y);
		rayLeft = CorgiRayCast (rayoLeftRight, Vector2.left, rayLenght, layerMask, true, Color.red);
		rayRight = CorgiRayCast (rayoLeftRight, Vector2.right, rayLenght, layerMask, true, Color.red);
	}

	public static RaycastHit2D CorgiRayCast(Vector2 rayOriginPoint, Vector2 rayDirection, float rayDistance, LayerMask mask,bool debug,Color color)
	{
		Debug.DrawRay(rayOriginPoint,rayDirection*rayDistance,color);
		return Physics2D.Raycast (rayOriginPoint, rayDirection, rayDistance, mask);
	}

	void Check(){
		// The right flag drives a negative force, so movement is toward the left; right wins if
		// both flags are set.
		if (right) {
			_controller.SetHorizontalForce (-speed);
			// i counts the copies already spawned: with i = 2 the next one appears 0.73 * 3 = 2.19
			// units from the start. Only one spawns per frame, so a larger jump catches up over
			// later frames.
			if (Mathf.Abs (this.transform.position.x - startPos.x) >= ((0.73f*(i+1))) && _controller.State.IsCollidingLeft == false) {
				Vector3 Pos = transform.position;
				GameObject clone = Instantiate (RockFallChil, Pos, Quaternion.identity) as GameObject;
				i++;
			}else if (_controller.State.IsCollidingLeft) {
				right = false;
				if (this.gameObject != null) {
					Destroy (gameObject);
				}
				checkLeftRight = true;
			}
		}else if (left) {
			_controller.SetHorizontalForce (speed);
			if (Mathf.Abs (this.transform.position.x - startPos.x) >= (0.73f*(i+1)) && _controller.State.IsCollidingRight==false) {
				Vector3 Pos = transform.position;
				GameObject clone = Instantiate (RockFallChil, Pos, Quaternion.identity) as GameObject;
				i++;
			}else if (_controller.State.IsCollidingRight) {
				left = false;
				if (this.gameObject != null) {
					Destroy (gameObject);
				}
				checkLeftRight = true;

			}
		}
	}

	public void SetRight(bool x){
		right = x;
	}

	public void SetLeft(bool x){
		left = x;
	}
}
