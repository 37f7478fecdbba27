/*
 * Drives a boss that moves kinematically between walls and ceiling, which it detects with four
 * raycasts, through phases held as flags in an EnemyBossB03State object. Each frame Update
 * refreshes the rays, then Check reads the hits and flags, sets the Rigidbody2D velocity and
 * switches flags. Timed changes run in coroutines started by string name, so a hit can stop them.
 * Guard booleans keep a spawn or coroutine from restarting every frame. Positions recorded at the
 * walls, ceiling and floor later place the spawned hands, and hits taken while vulnerable count
 * toward number until the boss is destroyed.
 */
using System.Collections;
using UnityEngine;
public class EnemyBossB03 : MonoBehaviour {
	public LayerMask LayerMask;
	public AISimpleWalk aiSimpleWalk;
	public ControllerEnemy _controller;
	private Transform player;
	public Stompable2 stompable;
	public Vector2 Speed;
	RaycastHit2D rayRight;
	RaycastHit2D rayLeft;
	RaycastHit2D rayDown;
	RaycastHit2D rayUp;
	public float HorizontalRayLength;
	/// <summary>
	/// Not exposed like the other ray lengths; with the origin 1.2 above the position, the down ray
	/// reaches 0.1 below the transform.
	/// </summary>
	float DownRayLength = 1.3f;
	public float TopRayLength;
	bool checkIdleAttack;
	public GameObject FireBossB03;
	public GameObject B03SwamIdle;
	bool checkAttack;
	bool hitBoss;
	public GameObject KillSwam;
	public float ranger;
	public GameObject Hand;
	bool checkHand;
	bool checkHitOpen;
	/// <summary>
	/// Counts hits taken during HitIdle and is compared with number to choose between recovering
	/// and being destroyed.
	/// </summary>
	int dem;
	public int number;
	bool checkAttackIdle2;
	public GameObject Hand2;
	Vector3 posLeft;
	Vector3 posRight;
	Vector3 posTop;
	Vector3 posBot;
	bool checkHit;
	GameObject chilSwam;
	public float RangerSwamUp;
	bool runAttackIdle3;
	bool runAttackIdle4;
	bool waitAttack;
	bool waitAttack2;
	bool waitHitIdle;
	bool waitIdle;
	/// <summary>
	/// Several flags can be true at once, and Check tests each block in turn within the same frame.
	/// </summary>
	public EnemyBossB03State EnemyState {
		get;
		protected set;
	}
	void Start () {
		GameObject targetObject = GameObject.FindGameObjectWithTag ("Player");
		if (targetObject == null) {
			Debug.LogError ("Couldn't find an object with tag 'Player'");
			return;
		}
		player = targetObject.transform;
		EnemyState = new EnemyBossB03State ();
		EnemyState.Initialize ();
		// With gravity off and the body kinematic, movement comes only from the velocities set in
		// Check.
		TurnOffGravity ();
		EnemyState.Idle = true;
	}
	void Update () {
		// Rays are refreshed before Check so every branch reads this frame's hits.
		CheckRayCast ();
		Check ();
	}
	bool damageBoss;
	void Check () {

		// checkHit latches a stomp so hitBoss is raised once; WaitForHit clears the latch after 5
		// seconds, so a lasting hit flag registers at most once per 5 seconds.
		if (stompable.hit && !checkHit) {
			hitBoss = true;
			checkHit = true;
			StartCoroutine ("WaitForHit");
		}
		//rang den
		if (EnemyState.Idle) {
			// Idle rises at Speed.y until the up ray hits, then moves at Speed.x until the left
			// ray hits, storing posTop and posLeft before AttackIdle1.
			checkAttack = false;
			if (rayUp) {
				posTop = transform.position;
				if (rayLeft) {
					posLeft = transform.position;
					GetComponent<Rigidbody2D> ().velocity = new Vector2 (0, 0);
					EnemyState.Idle = false;
					EnemyState.AttackIdle1 = true;
				} else
					GetComponent<Rigidbody2D> ().velocity = new Vector2 (Speed.x, 0);
			} else
				GetComponent<Rigidbody2D> ().velocity = new Vector2 (0, Speed.y);
		}
		// ban ngang & atttack
		if (EnemyState.AttackIdle1) {
			// Moves at -Speed.x until the right ray hits, then stores posRight, stops and enters
			// Attack.
			if (rayRight) {
				posRight = transform.position;
				GetComponent<Rigidbody2D> ().velocity = new Vector2 (0, 0);
				EnemyState.AttackIdle1 = false;
				EnemyState.Attack = true;
			} else {
				GetComponent<Rigidbody2D> ().velocity = new Vector2 (-Speed.x, 0);
				// check ban 1 lan -> sinh swam
				if (!checkIdleAttack) {
					checkIdleAttack = true;
					Invoke ("Fire", 0);
					StartCoroutine ("WaitForAttackIdle1");
				}
			}
		}
		// On its first frame Attack spawns a child B03SwamIdle through Fire2 and activates
		// KillSwam; checkAttack is reset only when Idle runs again. A pending hit drops straight
		// to HitDown.
		if (EnemyState.Attack) {
			if (!hitBoss) {
				if (!checkAttack) {
					checkAttack = true;
					Invoke ("Fire2", 0);
					KillSwam.SetActive (true);
				}
			} else {
				Debug.Log ("Hit Attack");
				hitBoss = false;
				EnemyState.Attack = false;
				EnemyState.HitDown = true;
			}
		}
		//attack thu 2
		if (EnemyState.AttackIdle3 && !runAttackIdle3) {
			Debug.Log ("co chay cho nay?");
			EnemyState.Attack = false;
			if (!hitBoss) {
				if (!waitAttack) {
					waitAttack = true;
					StartCoroutine ("WaitForAttack");
				}
			} else {
				Debug.Log ("Hit AttackIdle3 && ! runattackIdle3");
				StopCoroutine ("WaitForAttack");
				waitAttack = false;
				hitBoss = false;
				EnemyState.Attack = false;
				EnemyState.HitDown = true;
				if (GetComponentInChildren<B03SwamIdleDown> () != null) {
					GetComponentInChildren<B03SwamIdleDown> ().SetRunUp (true);
				}
			}
		}
		// Second phase: moves at Speed.x until the left ray hits. Once it is farther than
		// RangerSwamUp from posRight, the child is sent up; with posRight.x 10 and RangerSwamUp 3,
		// x 6.9 gives 3.1 > 3 and triggers. At the wall, WaitForAttack2 switches to AttackIdle2
		// after 2 seconds.
		if (EnemyState.AttackIdle3 && runAttackIdle3) {
			EnemyState.Attack = false;
			if (!hitBoss) {
				B03SwamIdleDown swam = gameObject.GetComponentInChildren<B03SwamIdleDown> ();
				if (!rayLeft) {
					GetComponent<Rigidbody2D> ().velocity = new Vector2 (Speed.x, 0);
					if (swam != null) {
						if (Mathf.Abs(transform.position.x - posRight.x) > RangerSwamUp) {
							swam.SetRunUp (true);
							swam.SetSpeed (Speed.x);
						}
					}
				} else {
					GetComponent<Rigidbody2D> ().velocity = new Vector2 (0, 0);
					if (!waitAttack2) {
						waitAttack2 = true;
						StartCoroutine ("WaitForAttack2");
					}
				}
			} else {
				Debug.Log ("Hit AttackIdle3 && runAttackIdle3");
				StopCoroutine ("WaitForAttack2");
				waitAttack2 = false;
				hitBoss = false;
				EnemyState.Attack = false;
				EnemyState.HitDown = true;
				runAttackIdle3 = false;
				EnemyState.AttackIdle3 = false;
				if (GetComponentInChildren<B03SwamIdleDown> () != null) {
					GetComponentInChildren<B03SwamIdleDown> ().SetRunUp (true);
				}
			}
		}
		// roi bong
		if (EnemyState.HitDown) {
			EnemyState.Idle = false;
			EnemyState.Attack = false;
			EnemyState.AttackIdle1 = false;
			EnemyState.AttackIdle2 = false;
			EnemyState.AttackIdle3 = false;
			EnemyState.AttackIdle4 = false;
			if (!rayDown) {
				GetComponent<Rigidbody2D> ().velocity = new Vector2 (0, -Speed.y);
				posBot = transform.position;
			} else {
				GetComponent<Rigidbody2D> ().velocity = new Vector2 (0, 0);
				EnemyState.HitDown = false;
				EnemyState.HitOpen = true;
			}
		}
		// mo.
		if (EnemyState.HitOpen && !checkHitOpen) {
			checkHitOpen = true;
			GetComponent<Rigidbody2D> ().velocity = new Vector2 (0, 0);
			StartCoroutine ("WaitForHitOpen");
		}
		// ban may phat vao
		if (EnemyState.HitIdle) {
			if (!hitBoss && !damageBoss) {
				if (!waitHitIdle) {
					waitHitIdle = true;
					StartCoroutine ("WaitForHitIdle");
				}
			} else {
				StopCoroutine ("WaitForHitIdle");
				waitHitIdle = false;
				damageBoss = false;
				Debug.Log ("HitIdle");
				hitBoss = false;
				dem++;
				Debug.Log ("nhap nhay");
				EnemyState.HitIdle = false;
				EnemyState.Die = true;
				this.gameObject.layer = 10;
				if (dem < number) {
					StartCoroutine ("WaitForDie");
				} else {
					StartCoroutine ("WaitForDestoy");
				}

			}
		}
		// After 0.6 seconds WaitForHitClose ends HitClose and starts AttackIdle4.
		if (EnemyState.HitClose) {
			StartCoroutine ("WaitForHitClose");
		}
		// attack me go
		if (EnemyState.AttackIdle2) {
			// Moves at Speed.x to the left wall. If the player is within ranger horizontally,
			// Hand2 spawns after 1.5 seconds and WaitForAttackIdle3 returns to Idle after 2;
			// otherwise Idle resumes at once.
			if (!rayLeft) {
				GetComponent<Rigidbody2D> ().velocity = new Vector2 (Speed.x, 0);
			} else {
				GetComponent<Rigidbody2D> ().velocity = new Vector2 (0, 0);
				if (Mathf.Abs (player.transform.position.x - transform.position.x) < ranger) {
					if (!checkAttackIdle2) {
						checkAttackIdle2 = true;
						Invoke ("Hands2", 1.5f);
						StartCoroutine ("WaitForAttackIdle3");
					}
				} else {
					EnemyState.AttackIdle2 = false;
					EnemyState.Idle = true;
				}
			}
		}
		// attack me do
		if (EnemyState.AttackIdle4 && !runAttackIdle4) {
			// First phase: rises to the ceiling, spawns Hand once, then WaitForAttack3 sets
			// runAttackIdle4 after 7 seconds.
			if (!rayUp) {
				GetComponent<Rigidbody2D> ().velocity = new Vector2 (0, Speed.y);
			} else {
				GetComponent<Rigidbody2D> ().velocity = new Vector2 (0, 0);
				if (!checkHand) {
					checkHand = true;
					Invoke ("Hands", 0f);
					StartCoroutine ("WaitForAttack3");
				}
			}
		}
		if (EnemyState.AttackIdle4 && runAttackIdle4) {
			// Same as AttackIdle2, except that a player out of range gets a 2 second WaitForIdle
			// before Idle.
			if (!rayLeft) {
				GetComponent<Rigidbody2D> ().velocity = new Vector2 (Speed.x, 0);
			} else {
				GetComponent<Rigidbody2D> ().velocity = new Vector2 (0, 0);
				if (Mathf.Abs (player.transform.position.x - transform.position.x) < ranger) {
					if (!checkAttackIdle2) {
						checkAttackIdle2 = true;
						Invoke ("Hands2", 1.5f);
						StartCoroutine ("WaitForAttackIdle3");
					}
				} else {
					if (!waitIdle) {
						waitIdle = true;
						StartCoroutine ("WaitForIdle");
					}
				}
			}
		}



	}
	IEnumerator WaitForIdle(){
		yield return new WaitForSeconds (2f);
		waitIdle = false;
		EnemyState.AttackIdle4 = false;
		EnemyState.Idle = true;
		runAttackIdle4 = false;
	}
	IEnumerator WaitForHit(){
		yield return new WaitForSeconds (5f);
		checkHit = false;
	}
	IEnumerator WaitForAttack4(){
		yield return new WaitForSeconds (2f);
		EnemyState.AttackIdle2 = false;
		EnemyState.Idle = true;
	}
	/// <summary>
	/// Ends both the AttackIdle2 and AttackIdle4 paths and resets their guards, so the next cycle
	/// can spawn hands again.
	/// </summary>
	IEnumerator WaitForAttackIdle3(){
		yield return new WaitForSeconds (2f);
		EnemyState.AttackIdle2 = false;
		EnemyState.Idle = true;
		checkAttackIdle2 = false;
		runAttackIdle4 = false;
		EnemyState.AttackIdle4 = false;
	}
	IEnumerator WaitForHitClose(){
		yield return new WaitForSeconds (0.6f);
		EnemyState.HitClose = false;
		EnemyState.AttackIdle4 = true;
	}
	IEnumerator WaitForDestoy(){
		yield return new WaitForSeconds (2f);
		Destroy (this.gameObject);
	}
	IEnumerator WaitForHitIdle(){
		yield return new WaitForSeconds (5f);
		waitHitIdle = false;
		EnemyState.HitIdle = false;
		EnemyState.HitClose = true;
	}
	IEnumerator WaitForDie(){
		yield return new WaitForSeconds (2f);
		EnemyState.Die = false;
		EnemyState.HitClose = true;
	}
	IEnumerator WaitForHitOpen(){
		yield return new WaitForSeconds (0.5f);
		EnemyState.HitOpen = false;
		checkHitOpen = false;
		EnemyState.HitIdle = true;
	}
	public void Hands2(){
		Debug.Log ("xet pos sinh ra hand2");
		// With posLeft.x -4 and posTop.y 6, the hand appears at (-4.5, 4), then is turned 180
		// degrees about Y.
		Vector2 posGeneHand = new Vector2(posLeft.x - 0.5f,posTop.y - 2f);
		GameObject hands2 = (GameObject)Instantiate (Hand2, posGeneHand, Quaternion.identity);
		hands2.transform.rotation = Quaternion.Euler (0f, 180f, 0f);
	}
	public void Hands(){
		Debug.Log ("xet pos sinh ra hand");
		// Placed 0.25 left of the right wall position and 0.5 above the floor reached in HitDown.
		Vector2 posGeneHand = new Vector2(posRight.x - 0.25f,posBot.y + 0.5f);
		Instantiate (Hand, posGeneHand, Quaternion.identity);
	}
	IEnumerator WaitForAttack3(){
		yield return new WaitForSeconds (7f);
		runAttackIdle4 = true;
		checkHand = false;
	}
	IEnumerator WaitForAttack2(){
		yield return new WaitForSeconds (2f);
		waitAttack2 = false;
		EnemyState.AttackIdle3 = false;
		EnemyState.Attack = false;
		runAttackIdle3 = false;
		EnemyState.AttackIdle2 = true;
	}
	IEnumerator WaitForAttack(){
		yield return new WaitForSeconds (10f);
		waitAttack = false;
		EnemyState.AttackIdle3 = true;
		runAttackIdle3 = true;
	}
	public void Fire2 () {
		Vector2 posGeSwam = new Vector2(transform.position.x,transform.position.y);
		GameObject enemyNoCollider = (GameObject)Instantiate (B03SwamIdle, posGeSwam, Quaternion.identity);
		// Parenting makes the swam a child, so GetComponentInChildren<B03SwamIdleDown> in the
		// AttackIdle3 blocks finds it if the prefab carries that component.
		enemyNoCollider.transform.SetParent (transform);


	}
	public void Fire() {
		Vector2 posGeFire = new Vector2(transform.position.x,transform.position.y);
		Instantiate (FireBossB03, posGeFire, Quaternion.identity);
	}
	IEnumerator WaitForAttackIdle1(){
		yield return new WaitForSeconds (1f);
		checkIdleAttack = false;
	}

	public void CheckRayCast(){
		// All four rays share this origin 1.2 above the position and test only LayerMask;
		// Debug.DrawRay shows them in the scene view.
		Vector2 rayOriginPoint = new Vector2(transform.position.x, transform.position.y + 1.2f);
		rayRight = CorgiRayCast (rayOriginPoint, Vector2.right, HorizontalRayLength, LayerMask, true,Color.yellow);
		rayLeft = CorgiRayCast (rayOriginPoint, -Vector2.right, HorizontalRayLength, LayerMask, true,Color.yellow);
		rayDown = CorgiRayCast (rayOriginPoint, -Vector2.up, DownRayLength, LayerMask, true,Color.red);
		rayUp = CorgiRayCast (rayOriginPoint, Vector2.up, TopRayLength, LayerMask, true,Color.red);
	}
	public static RaycastHit2D CorgiRayCast(Vector2 rayOriginPoint, Vector2 rayDirection, float rayDistance, LayerMask mask, bool debug,Color color)
	{
		Debug.DrawRay (rayOriginPoint, rayDirection * rayDistance,color);
		return Physics2D.Raycast(rayOriginPoint, rayDirection, rayDistance, mask);
	}
	/// gravity
	void TurnOffGravity ()
	{
		// Zeroes both the Rigidbody2D gravity and the controller's own Gravity value.
		this.GetComponent<Rigidbody2D> ().gravityScale = 0;
		this._controller.Gravity = 0;
		this.GetComponent<Rigidbody2D> ().isKinematic = true;
	}
	void TurnOnGravity ()
	{
		this.GetComponent<Rigidbody2D> ().gravityScale = 1;
		this._controller.Gravity = -15;
		this.GetComponent<Rigidbody2D> ().isKinematic = false;
	}
	public void SetAttackIdle3(bool x){
		// Lets other scripts start or stop the AttackIdle3 sequence; clearing Attack keeps the
		// Attack block from also running.
		EnemyState.AttackIdle3 = x;
		EnemyState.Attack = false;
	}
	void OnTriggerEnter2D(Collider2D collider2D){
		// Only a ProjectileMain named "Fire" that arrives during HitIdle counts, and damageBoss is
		// consumed by the next Check.
		if (collider2D.tag == "ProjectileMain") {
			if (collider2D.gameObject.GetComponent<Projectile> ().NameProjectile == "Fire" && EnemyState.HitIdle) {
				damageBoss = true;
			}
		}
	}
}
