/*
 * Runs a timed fire bomb that is launched on spawn, can be carried and thrown, and detonates after
 * a fuse or on contact. Start launches it and starts the fuse. Update advances the fuse stages
 * through Check, handles wall rays and throwing, and FixedUpdate switches between carried or
 * exploding mode and free mode. Coroutines move boom1 to boom2 to boom3. OnTriggerEnter2D and the
 * drop-on-player check in FixedUpdate both jump straight to boom3. The object destroys itself 0.9
 * s after boom3 begins.
 */
using UnityEngine;
using System.Collections;

public class FireBoom : MonoBehaviour {

	/// <summary>
	/// Supplies the forces, gravity and collision state for all motion here; Start uses it through
	/// Run, so it must be assigned before then.
	/// </summary>
	public ControllerEnemy _controller;
	private Transform player;
	/// <summary>
	/// Fuse stages in order. The coroutines hold boom1 for 5 s and then boom2 for 2 s, after which
	/// boom3 detonates.
	/// </summary>
	public bool boom1;
	public bool boom2;
	public bool boom3;
	/// <summary>
	/// Shown from the start of the boom1 stage until WaitForBoom2 ends the boom2 stage.
	/// </summary>
	public GameObject hold;
	/// <summary>
	/// Deactivated in Start, then active for only 0.3 s when detonation begins.
	/// </summary>
	public GameObject Damage;
	/// <summary>
	/// Check runs every frame, so these latches make each stage's animation and coroutine start
	/// once.
	/// </summary>
	private bool checkBoom2;
	private bool checkBoom1;
	public LayerMask LayerMask;
	RaycastHit2D rayUp;
	RaycastHit2D rayDown;
	RaycastHit2D rayLeft;
	RaycastHit2D rayRight;
	/// <summary>
	/// Delay sets this 1 s after Start; until then Update casts no wall rays.
	/// </summary>
	private bool startCheck;
	/// <summary>
	/// FixedUpdate turns this off while the object is carried or exploding and back on while it is
	/// free.
	/// </summary>
	public GameObject ground;
	public AudioClip audioBoom3;
	/// <summary>
	/// Latches true once the object has had a parent; after that, falling onto the player no longer
	/// detonates it.
	/// </summary>
	private bool checkStart;
	private bool checkBossDie;
	private bool checkAudioBoom3;
	private bool checkBoom3;
	/// <summary>
	/// Set through SetHold and consumed by Update on the next frame as a single throw.
	/// </summary>
	private bool hold1;
	private bool checkHold;

	Vector2 vec;
	/// <summary>
	/// Update multiplies x by the player's localScale.x, so its sign follows the player's facing:
	/// ThrowForce (6, 4) with a scale of -1 gives a force of (-6, 4).
	/// </summary>
	public Vector2 ThrowForce;

	/// <summary>
	/// Read by Run in Start. Spawners set it right after Instantiate, and Start runs later, so
	/// their value takes effect.
	/// </summary>
	public Vector2 Speed;


	RaycastHit2D rayCheckPlayer;
	RaycastHit2D rayCheckPlayerL;
	RaycastHit2D rayCheckPlayerR;
	public LayerMask layerCheckPlayer;
	/// <summary>
	/// The rays start 1.2 above the pivot, so the default 1.8 reaches 0.6 below it.
	/// </summary>
	public float LenghtCheckPlayer = 1.8f;
	// Use this for initialization
	void Start () {
		GameObject go = GameObject.FindGameObjectWithTag("Player");
		if (go == null)
		{
			Debug.LogError("Couldn't find an object with tag 'Player'");
			// Without a player the method stops here, so the launch, the fuse and Delay never
			// start.
			return;
		}
		player = go.transform;
		boom1 = true;
		Run ();
		Damage.SetActive (false);
		StartCoroutine ("Delay");
	}
	
	// Update is called once per frame
	void Update () {
		Check ();
		RayCastCheckPlayer ();
		// Wall rays are cast only after the 1 s Delay and only while the object is airborne.
		if (startCheck) {
			if (!_controller.State.IsGrounded) {
				RayCastCheck ();
			}
		}
		// Zeroing the whole force on every grounded frame stops any drift after landing.
		if (_controller.State.IsGrounded) {
			_controller.SetForce (Vector2.zero);
		}
		// A pending throw detaches the object from its carrier, restores gravity and pushes it
		// along ThrowForce. Clearing hold1 makes each SetHold(true) throw only once.
		if (hold1) {
			gameObject.transform.SetParent (null);
			TurnOnGravity ();
			vec = new Vector2 (player.localScale.x *ThrowForce.x, ThrowForce.y);
			_controller.SetForce (vec);
			hold1 = false;
			checkHold = true;
		}
	}

	void FixedUpdate(){
		if ((gameObject.transform.parent != null) || (boom3 == true)) {
			TurnOffGravity ();
			ground.SetActive (false);
			if (gameObject.transform.parent != null) {
				checkStart = true;
				// Hitting a wall or ceiling while carried drops the object.
				if(_controller.State.IsCollidingLeft || _controller.State.IsCollidingRight || _controller.State.IsCollidingAbove){
					gameObject.transform.SetParent(null);
				}
			}
		} else {
			TurnOnGravity (); 
			// Free, airborne and never carried: a hit from any of the three downward rays on
			// layerCheckPlayer detonates the bomb. The return skips re-enabling ground.
			if (rayCheckPlayer || rayCheckPlayerL || rayCheckPlayerR) {
				if (_controller.State.IsGrounded != true) {
					if (gameObject.transform.parent == null && checkStart != true) {
						boom3 = true;
                        Debug.Log("Im here");
						return;
					}
				}
				
			} 
			ground.SetActive (true);
		}
	}

	/// <summary>
	/// Called every frame from Update; only the latched parts run once.
	/// </summary>
	private void Check(){
		if (boom1 == true && checkBoom1 == false) {
			hold.SetActive (true);
			checkBoom1 = true;
			GetComponentInChildren<tk2dSpriteAnimator> ().Play ("Boom1");
			StartCoroutine ("WaitForBoom1");
		} 
		if (boom2 == true && checkBoom2 == false) {
			checkBoom2 = true;
			GetComponentInChildren<tk2dSpriteAnimator> ().Play ("Boom2");
			StartCoroutine ("WaitForBoom2");
		} 
		// Detonation cancels both earlier stages, even when a trigger cut the fuse short.
		if (boom3 == true) {
			boom2 = false;
			boom1 = false;
			if (checkBoom3 == false) {
				checkBoom3 = true;
				Damage.SetActive (true);
				StartCoroutine ("WaitForDamage");
			}
			// These lines repeat every frame while boom3 holds, so a new WaitForBoom3 starts each
			// frame. The first one to finish destroys the object 0.9 s after detonation.
			_controller.SetForce (Vector2.zero);
			GetComponentInChildren<tk2dSpriteAnimator> ().Play ("Boom3");
			TurnOffGravity ();
			StartCoroutine ("WaitForBoom3");
			if (audioBoom3 != null && checkAudioBoom3 == false) {
				checkAudioBoom3 = true;
				PersistentSingleton<SoundsManager>.Instance.PlaySound (audioBoom3, transform.position);
			}
		}
	}

	IEnumerator WaitForDamage(){
		yield return new WaitForSeconds(0.3f);
		Damage.SetActive (false);
	}

	/// <summary>
	/// With no trigger, the bomb detonates 5 + 2 = 7 s after Start and is gone 0.9 s later.
	/// </summary>
	IEnumerator WaitForBoom1() {
		yield return new WaitForSeconds(5f);
		boom1 = false;
		boom2 = true;
	}

	IEnumerator WaitForBoom2() {
		yield return new WaitForSeconds(2f);
		boom2 = false;
		boom3 = true;
		hold.SetActive (false);
	}

	IEnumerator WaitForBoom3() {
		yield return new WaitForSeconds(0.9f);
		Destroy (gameObject);
	}

	/// <summary>
	/// Also makes the body kinematic. TurnOnGravity restores both gravity values but leaves
	/// isKinematic unchanged.
	/// </summary>
	void TurnOffGravity(){
		GetComponent<Rigidbody2D>().gravityScale = 0;
		_controller.Gravity = 0;
		GetComponent<Rigidbody2D>().isKinematic = true;
	}
	void TurnOnGravity(){
		GetComponent<Rigidbody2D>().gravityScale = 1;
		_controller.Gravity = -25;
	}

	/// <summary>
	/// Called by whatever carries the object. Passing true queues a throw for Update, and false
	/// clears a throw that is still pending.
	/// </summary>
	public void SetHold(bool bom){
		hold1 = bom;
	}


	/// <summary>
	/// The vertical launch speed is sqrt(Speed.y * |Gravity|), using the controller's gravity at
	/// call time: Speed.y = 2 with Gravity -25 gives sqrt(50) ≈ 7.07.
	/// </summary>
	private void Run()
	{
		_controller.SetForce (new Vector2 (Speed.x, Mathf.Sqrt (Speed.y * Mathf.Abs (_controller.Gravity))));
	}

	/// <summary>
	/// Casts three downward rays at x, x - 0.25 and x + 0.25, each spanning y + 1.2 to y - 0.6.
	/// FixedUpdate uses them for the drop-on-player test.
	/// </summary>
	private void RayCastCheckPlayer(){
		Vector2 rayOriginPoint = new Vector2 (transform.position.x, transform.position.y + 1.2f);
		Vector2 rayL = new Vector2 (transform.position.x + 0.25f, transform.position.y + 1.2f);
		Vector2 rayR = new Vector2 (transform.position.x - 0.25f, transform.position.y + 1.2f);

		rayCheckPlayer = CorgiRayCast(rayOriginPoint, -Vector2.up , LenghtCheckPlayer, layerCheckPlayer, true, Color.red);
		rayCheckPlayerL = CorgiRayCast(rayR, -Vector2.up, LenghtCheckPlayer, layerCheckPlayer, true, Color.red);
		rayCheckPlayerR = CorgiRayCast(rayL, -Vector2.up, LenghtCheckPlayer, layerCheckPlayer, true, Color.red);	
	}

	/// <summary>
	/// Casts short rays at the body's edges. A hit on the right pushes the object left (-1), a hit
	/// on the left pushes it right (1), and a hit below adds an upward force of 1. Each hit also
	/// drops the object if it is carried.
	/// </summary>
	private void RayCastCheck(){
		Vector2 rayOriginPoint = new Vector2 (transform.position.x - 0.3f, transform.position.y + 0.9f);
		Vector2 rayLeftPoint = new Vector2 (transform.position.x - 0.4f, transform.position.y + 0.8f);
		Vector2 rayDownPoint = new Vector2 (transform.position.x + 0.3f, transform.position.y - 0.1f);
		Vector2 rayRightPoint = new Vector2 (transform.position.x + 0.4f, transform.position.y);

		rayUp = CorgiRayCast(rayOriginPoint, Vector2.right, 0.6f, LayerMask, true, Color.yellow);
		rayLeft = CorgiRayCast(rayLeftPoint, -Vector2.up, 0.8f, LayerMask, true, Color.yellow);
		rayRight = CorgiRayCast(rayRightPoint, Vector2.up, 0.8f, LayerMask, true, Color.yellow);
		rayDown = CorgiRayCast(rayDownPoint, -Vector2.right, 0.6f, LayerMask, true, Color.yellow);
		if (rayRight) {			
			_controller.SetHorizontalForce (-1);
			if (gameObject.transform.parent != null) {
				gameObject.transform.SetParent (null);
			}
		}
		if (rayLeft) {
			_controller.SetHorizontalForce (1);
			if (gameObject.transform.parent != null) {
				gameObject.transform.SetParent (null);
			}
		}
		if (rayDown) {
			_controller.SetVerticalForce(1);
			if (gameObject.transform.parent != null) {
				gameObject.transform.SetParent (null);
			}
		}
	}

	/// <summary>
	/// Draws the ray in the Scene view in the given colour and returns the hit. A RaycastHit2D
	/// converts to true only when it struck a collider.
	/// </summary>
	public static RaycastHit2D CorgiRayCast(Vector2 rayOriginPoint, Vector2 rayDirection, float rayDistance, LayerMask mask, bool debug, Color color){
		Debug.DrawRay(rayOriginPoint, rayDirection * rayDistance, color);
		return Physics2D.Raycast(rayOriginPoint, rayDirection, rayDistance, mask);
	}

	IEnumerator Delay () 
	{
		yield return new WaitForSeconds(1f);
		startCheck = true;
	}

	/// <summary>
	/// Each of these contacts skips the rest of the fuse and detonates: another Boom, Lava, or a
	/// ProjectileMain whose ProjectileB is named Fire.
	/// </summary>
	void OnTriggerEnter2D(Collider2D collider){
		if (collider.tag == "Boom") {
			boom1 = false;
			boom2 = false;
			boom3 = true;
		}
		if (collider.tag == "Lava") {
			boom1 = false;
			boom2 = false;
			boom3 = true;
		}
        if (collider.tag == "ProjectileMain")
        {
            if (collider.gameObject.GetComponent<ProjectileB>() != null)
            {
                if (collider.gameObject.GetComponent<ProjectileB>().NameProjectile == "Fire")
                {
                    boom1 = false;
                    boom2 = false;
                    boom3 = true;
                }
            }
        }
        // Every listed enemy type detonates the bomb when Frozen with FrozenHold set. Enemy1 and
        // EnemyE03IdleBullet also do so while RunFast, RunReady or Spin, and the E01 and E16
        // types, including their IdleBullet variants, also while Spin.
        if (collider.tag == "Enemy") {
			if (collider.gameObject.GetComponent<Enemy1> () != null) {
				if (collider.gameObject.GetComponent<Enemy1> ().EnemyState.RunFast == true || collider.gameObject.GetComponent<Enemy1> ().EnemyState.RunReady == true || collider.gameObject.GetComponent<Enemy1> ().EnemyState.Spin == true ||
					(collider.gameObject.GetComponent<Enemy1> ().EnemyState.Frozen == true && collider.gameObject.GetComponent<Enemy1> ().FrozenHold == true)) {
					boom1 = false;
					boom2 = false;
					boom3 = true;
				}
			}
			if (collider.gameObject.GetComponent<EnemyE03IdleBullet> () != null) {
				if (collider.gameObject.GetComponent<EnemyE03IdleBullet> ().EnemyState.RunFast == true || collider.gameObject.GetComponent<EnemyE03IdleBullet> ().EnemyState.RunReady == true || collider.gameObject.GetComponent<EnemyE03IdleBullet> ().EnemyState.Spin == true ||
					(	collider.gameObject.GetComponent<EnemyE03IdleBullet> ().EnemyState.Frozen == true && collider.gameObject.GetComponent<EnemyE03IdleBullet> ().FrozenHold == true )) {
					boom1 = false;
					boom2 = false;
					boom3 = true;
				}
			}
			if (collider.gameObject.GetComponent<EnemyE01> () != null) {
				if (collider.gameObject.GetComponent<EnemyE01> ().EnemyState.Spin == true ||
					(collider.gameObject.GetComponent<EnemyE01> ().EnemyState.Frozen == true && collider.gameObject.GetComponent<EnemyE01> ().FrozenHold == true)) {
					boom1 = false;
					boom2 = false;
					boom3 = true;
				}
			}
			if (collider.gameObject.GetComponent<EnemyE01IdleBullet> () != null) {
				if (collider.gameObject.GetComponent<EnemyE01IdleBullet> ().EnemyState.Spin == true ||
					(	collider.gameObject.GetComponent<EnemyE01IdleBullet> ().EnemyState.Frozen == true && collider.gameObject.GetComponent<EnemyE01IdleBullet> ().FrozenHold == true )) {
					boom1 = false;
					boom2 = false;
					boom3 = true;
				}
			}
			if (collider.gameObject.GetComponent<EnemyE16> () != null) {
				if (collider.gameObject.GetComponent<EnemyE16> ().EnemyState.Spin == true ||
					( collider.gameObject.GetComponent<EnemyE16> ().EnemyState.Frozen == true && collider.gameObject.GetComponent<EnemyE16> ().FrozenHold == true )) {
					boom1 = false;
					boom2 = false;
					boom3 = true;
				}
			}
			if (collider.gameObject.GetComponent<EnemyE16IdleBullet> () != null) {
				if (collider.gameObject.GetComponent<EnemyE16IdleBullet> ().EnemyState.Spin == true ||
					(collider.gameObject.GetComponent<EnemyE16IdleBullet> ().EnemyState.Frozen == true && collider.gameObject.GetComponent<EnemyE16IdleBullet> ().FrozenHold == true)) {
					boom1 = false;
					boom2 = false;
					boom3 = true;
				}
			}
			if (collider.gameObject.GetComponent<EnemyE02> () != null) {
				if ( collider.gameObject.GetComponent<EnemyE02> ().EnemyState.Frozen == true && collider.gameObject.GetComponent<EnemyE02> ().FrozenHold == true ) {
					boom1 = false;
					boom2 = false;
					boom3 = true;
				}
			}
			if (collider.gameObject.GetComponent<EnemyE02IdleBullet> () != null) {
				if (collider.gameObject.GetComponent<EnemyE02IdleBullet> ().EnemyState.Frozen == true && collider.gameObject.GetComponent<EnemyE02IdleBullet> ().FrozenHold == true) {
					boom1 = false;
					boom2 = false;
					boom3 = true;
				}
			}
			if (collider.gameObject.GetComponent<EnemyE04> () != null) {
				if (collider.gameObject.GetComponent<EnemyE04> ().EnemyState.Frozen == true && collider.gameObject.GetComponent<EnemyE04> ().FrozenHold == true) {
					boom1 = false;
					boom2 = false;
					boom3 = true;
				}
			}
			if (collider.gameObject.GetComponent<EnemyE07> () != null) {
				if (collider.gameObject.GetComponent<EnemyE07> ().EnemyState.Frozen == true && collider.gameObject.GetComponent<EnemyE07> ().FrozenHold == true) {
					boom1 = false;
					boom2 = false;
					boom3 = true;
				}
			}
			if (collider.gameObject.GetComponent<EnemyE07B> () != null) {
				if (collider.gameObject.GetComponent<EnemyE07B> ().EnemyState.Frozen == true && collider.gameObject.GetComponent<EnemyE07B> ().FrozenHold == true) {
					boom1 = false;
					boom2 = false;
					boom3 = true;
				}
			}
			if (collider.gameObject.GetComponent<EnemyE10> () != null) {
				if (collider.gameObject.GetComponent<EnemyE10> ().EnemyState.Frozen == true && collider.gameObject.GetComponent<EnemyE10> ().FrozenHold == true) {
					boom1 = false;
					boom2 = false;
					boom3 = true;
				}
			}
			if (collider.gameObject.GetComponent<EnemyE11> () != null) {
				if (collider.gameObject.GetComponent<EnemyE11> ().EnemyState.Frozen == true && collider.gameObject.GetComponent<EnemyE11> ().FrozenHold == true) {
					boom1 = false;
					boom2 = false;
					boom3 = true;
				}
			}
			if (collider.gameObject.GetComponent<EnemyE12> () != null) {
				if (collider.gameObject.GetComponent<EnemyE12> ().EnemyState.Frozen == true && collider.gameObject.GetComponent<EnemyE12> ().FrozenHold == true) {
					boom1 = false;
					boom2 = false;
					boom3 = true;
				}
			}
			if (collider.gameObject.GetComponent<EnemyE13> () != null) {
				if (collider.gameObject.GetComponent<EnemyE13> ().EnemyState.Frozen == true && collider.gameObject.GetComponent<EnemyE13> ().FrozenHold == true) {
					boom1 = false;
					boom2 = false;
					boom3 = true;
				}
			}
			if (collider.gameObject.GetComponent<EnemyE14> () != null) {
				if (collider.gameObject.GetComponent<EnemyE14> ().EnemyState.Frozen == true && collider.gameObject.GetComponent<EnemyE14> ().FrozenHold == true) {
					boom1 = false;
					boom2 = false;
					boom3 = true;
				}
			}
			if (collider.gameObject.GetComponent<EnemyE15> () != null) {
				if (collider.gameObject.GetComponent<EnemyE15> ().EnemyState.Frozen == true && collider.gameObject.GetComponent<EnemyE15> ().FrozenHold == true) {
					boom1 = false;
					boom2 = false;
					boom3 = true;
				}
			}
		}
	}
}
