/*
 * A spike drops, then rolls along the ground and halts at an obstacle. Update refreshes the
 * raycast results, and FixedUpdate reads them to choose a movement: speedThrow while no ground ray
 * hits, speedDown when the blue probe ray hits, and otherwise speedRun with the Run animation.
 * Side rays block movement and show Idle, and once the stop ray hits, speedRun and speedDown are
 * set to zero for good. A trigger tagged Disable destroys the spike.
 */
using UnityEngine;

public class RollingSpike : MonoBehaviour {
	public RaycastHit2D rayCheckLeftRight01;
	public RaycastHit2D rayCheckLeftRight02;
	public RaycastHit2D rayCheckLeftRight03;
	public RaycastHit2D rayCheckLeftRight04;
	public RaycastHit2D rayCheck;

	public RaycastHit2D rayCheckDown01;
	public RaycastHit2D rayCheckDown02;
	public RaycastHit2D rayCheckDown03;
	public RaycastHit2D rayCheckDown04;
	public RaycastHit2D rayCheckDown05;
	public RaycastHit2D rayCheckDown06;
	public RaycastHit2D rayCheckDown07;
	public RaycastHit2D rayCheckStop;

	public float RayLength;
	public float RayLengthDown;
	public float RayLengthLeftRight;

	/// <summary>
	/// These vectors are applied with transform.Translate, so they are in the object's local axes;
	/// RollingSpikeParent sets their x components on spawn.
	/// </summary>
	public Vector2 speedRun;
	public Vector2 speedDown;
	public Vector2 speedThrow;

	tk2dSpriteAnimator animator;

	public LayerMask LayerMask;
	// Use this for initialization
	void Start () {
		animator = GetComponent<tk2dSpriteAnimator> ();
	}
	
	// Update is called once per frame
	void Update () {
		
		CheckRayCast ();
		CheckRayCastStop ();

	}

	void FixedUpdate(){
		// No downward ray hit, so the spike is treated as airborne; inside FixedUpdate,
		// Time.deltaTime returns the fixed step.
		if (!rayCheckDown01 && !rayCheckDown02 && !rayCheckDown03 && !rayCheckDown04 && !rayCheckDown05 && !rayCheckDown06 && !rayCheckDown07) {
			transform.Translate (speedThrow * Time.deltaTime);
		}

		if (rayCheck) {
			// speedDown needs ground contact and the first three side rays clear; side ray 04 is
			// not checked here, unlike in the run branch below.
			if (rayCheckDown01 || rayCheckDown02 || rayCheckDown03 || rayCheckDown04 || rayCheckDown05 || rayCheckDown06 || rayCheckDown07) {
				if (!rayCheckLeftRight01 && !rayCheckLeftRight02 && !rayCheckLeftRight03) {
					transform.Translate (speedDown * Time.deltaTime);
				}
			} 

		}

		if (!rayCheck) {
			if (rayCheckDown01 || rayCheckDown02 || rayCheckDown03 || rayCheckDown04 || rayCheckDown05 || rayCheckDown06 || rayCheckDown07) {
				if (!rayCheckLeftRight01 && !rayCheckLeftRight02 && !rayCheckLeftRight03 && !rayCheckLeftRight04) {
					transform.Translate (speedRun * Time.deltaTime);
					animator.Play ("Run");
				}
			} 

		}
		if (rayCheckLeftRight01 || rayCheckLeftRight02 ||rayCheckLeftRight03 ||rayCheckLeftRight04|| rayCheckStop) {
			animator.Play("Idle");
			transform.Translate (Vector2.zero);
		}
		// Zeroing both speeds makes the stop permanent: CheckRayCastStop then casts nothing, so
		// rayCheckStop keeps its last hit, and in later frames the spike moves only by speedThrow
		// when airborne.
		if (rayCheckStop) {
			animator.Play("Idle");
			transform.Translate (Vector2.zero);
			speedRun = new Vector2(0f,0f);
			speedDown = new Vector2 (0f, 0f);
		}

	}

	public static RaycastHit2D CorgiRayCast(Vector2 rayOriginPoint, Vector2 rayDirection, float rayDistance, LayerMask mask,bool debug,Color color)
	{
		Debug.DrawRay(rayOriginPoint,rayDirection*rayDistance,color);
		return Physics2D.Raycast (rayOriginPoint, rayDirection, rayDistance, mask);
	}

	public void CheckRayCast(){
		// Side rays start 0.6 left of the pivot at heights 0, +0.2, -0.2 and -0.4, and all cast
		// rightward for RayLengthLeftRight.
		Vector2 rayLeftUp = new Vector2 (transform.position.x-0.6f, (transform.position.y));
		Vector2 rayLeftUp02 = new Vector2 (transform.position.x - 0.6f, (transform.position.y + 0.2f));
		Vector2 rayLeftUp03 = new Vector2 (transform.position.x - 0.6f, (transform.position.y - 0.2f));
		Vector2 rayLeftUp04 = new Vector2 (transform.position.x - 0.6f, (transform.position.y - 0.4f));
		Vector2 ray05 = new Vector2 (transform.position.x, (transform.position.y));
		Vector2 ray05_01 = new Vector2 (transform.position.x-0.2f, (transform.position.y));
		Vector2 ray05_02 = new Vector2 (transform.position.x+0.2f, (transform.position.y));
		Vector2 ray05_03 = new Vector2 (transform.position.x-0.4f, (transform.position.y));
		Vector2 ray05_04 = new Vector2 (transform.position.x+0.4f, (transform.position.y));
		Vector2 ray05_05 = new Vector2 (transform.position.x-0.6f, (transform.position.y));
		Vector2 ray05_06 = new Vector2 (transform.position.x+0.6f, (transform.position.y));

		// The probe starts 0.8 left of and 0.5 below the pivot and points right; a hit selects
		// speedDown over speedRun.
		Vector2 ray06 = new Vector2 (transform.position.x-0.8f, (transform.position.y - 0.5f));
		//left
		rayCheckLeftRight01 = CorgiRayCast (rayLeftUp, Vector2.right, RayLengthLeftRight, LayerMask, true, Color.yellow);
		rayCheckLeftRight02 = CorgiRayCast (rayLeftUp02, Vector2.right, RayLengthLeftRight, LayerMask, true, Color.yellow);
		rayCheckLeftRight03 = CorgiRayCast (rayLeftUp03, Vector2.right, RayLengthLeftRight, LayerMask, true, Color.yellow);
		rayCheckLeftRight04 = CorgiRayCast (rayLeftUp04, Vector2.right, RayLengthLeftRight, LayerMask, true, Color.yellow);
		//down
		rayCheckDown01 = CorgiRayCast (ray05, Vector2.down, RayLengthDown, LayerMask, true, Color.red);
		rayCheckDown02 = CorgiRayCast (ray05_01, Vector2.down, RayLengthDown, LayerMask, true, Color.red);
		rayCheckDown03 = CorgiRayCast (ray05_02, Vector2.down, RayLengthDown, LayerMask, true, Color.red);

		rayCheckDown04 = CorgiRayCast (ray05_03, Vector2.down, RayLengthDown, LayerMask, true, Color.red);
		rayCheckDown05 = CorgiRayCast (ray05_04, Vector2.down, RayLengthDown, LayerMask, true, Color.red);
		rayCheckDown06 = CorgiRayCast (ray05_05, Vector2.down, RayLengthDown, LayerMask, true, Color.red);
		rayCheckDown07 = CorgiRayCast (ray05_06, Vector2.down, RayLengthDown, LayerMask, true, Color.red);
		//left -> right
		rayCheck = CorgiRayCast (ray06, Vector2.right, RayLength, LayerMask, true, Color.blue);

	}
	public void CheckRayCastStop(){
		// For rightward speed the ray covers the 0.9 units from the pivot to its right. For
		// leftward speed it starts 0.9 to the left and still points right, so it covers the same
		// span on the left. At zero speed neither branch runs.
		if (speedRun.x > 0f) {
			Vector2 rayLeftRight07 = new Vector2 (transform.position.x , (transform.position.y - 0.5f));
			rayCheckStop = CorgiRayCast (rayLeftRight07, Vector2.right, 0.9f, LayerMask, true, Color.white);
		}
		if (speedRun.x < 0f) {
			Vector2 rayLeftRight07 = new Vector2 (transform.position.x - 0.9f, (transform.position.y - 0.5f));
			rayCheckStop = CorgiRayCast (rayLeftRight07, Vector2.right, 0.9f, LayerMask, true, Color.white);
		}

	}

	void OnTriggerEnter2D(Collider2D collider){
		if (collider.tag == "Disable") {
			Destroy (this.gameObject);
		}
	}
}
