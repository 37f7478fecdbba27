/*
 * Runs one enemy's behaviour each frame from the flags in EnemyE08CState: a repeating
 * idle-then-attack cycle, a timed frozen phase, and three ways of dying. Update calls Check, which
 * turns flags into timed coroutines (WaitForIdle switches to Attack, Fire spawns one FireE08
 * clone, and WaitForAttack returns to Idle), then the Die1 and burn handlers, then wall raycasts,
 * and finally applies the layer, gravity and parenting for the frozen or stomped state. Trigger
 * contacts and the stompable component's hit flag are what set Die1, Die2, DieBurn or Frozen. The
 * check* booleans latch one-time actions, so a flag held across many frames starts its coroutine
 * or awards points only once.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class EnemyE08C : MonoBehaviour 
{
	public AISimpleWalk aiSimpleWalk;
	public ControllerEnemy _controller;
	public Stompable2 stompable;
	private Transform player;
	private bool coFire=false;
	public GameObject FireE08;
	private bool checkIce=false;
	private GameObject cloneIce;
	public GameObject CubeIce;
	private float direction;
	/// <summary>
	/// attack, idle and frozen are overwritten from EnemyState every Update; checkAttack and
	/// checkIdle latch the start of each phase so its coroutine is started once.
	/// </summary>
	public bool attack,idle,checkAttack=false,checkIdle=false,frozen;
	public GameObject ground;
	/// <summary>
	/// Once the frozen enemy gets a parent, checkParent stays true and Update stops re-enabling
	/// ground and zeroing gravity on later frozen frames.
	/// </summary>
	private bool checkFrozen=false,checkParent=false;
	public int PointsToAdd = 50;
	/// <summary>
	/// Gates stomp handling in Check; WaitForHeath sets it back to true 0.5 s after a stomp.
	/// </summary>
	private bool check=true;
	public float timeIdle=3;
	private bool checkDie1=false,checkDie2=false;
	public GameObject textPoint;
	public AudioClip EnemyStomp;
	public Vector2 SpeedFire;
	public Vector3 posCloneFire;
	private GameObject gameObj;
	public float HightDie;
	public LayerMask LayerMask;
	public Vector3 EndValueDie;
	/// <summary>
	/// Holds the death jump tween so Die, which runs every frame while Die1 is set, starts a new
	/// jump only when none is playing.
	/// </summary>
	private Sequence myAnim0 = null;
	private RaycastHit2D rayCheckRight1,rayCheckLeft1,rayCheckRight2,rayCheckLeft2;
	public float RayLength;
	public GameObject Hiteffect;
	public float ThrowForceUp;
	private bool HoldUp;
	private bool checkBurn;
	public GameObject FireBurn;
	public EnemyE08CState EnemyState { get; protected set; }

	// Use this for initialization
	void Start () 
	{
		// Layer 12 is the living layer; Update switches to 10 while frozen and the death paths
		// switch to 0.
		gameObject.tag = "Enemy";
		this.gameObject.layer = 12;
		var searchResult = GameObject.FindGameObjectWithTag("Player");
		if (searchResult == null)
		{
			Debug.LogError("Couldn't find an object with tag 'Player'");
			return;
		}
		player = searchResult.transform;
		EnemyState = new EnemyE08CState ();
		EnemyState.Initialize ();
		// Starting in Idle makes the first Check call start WaitForIdle, which begins the idle and
		// attack cycle.
		EnemyState.Idle = true;
	}
	// Update is called once per frame
	void Update () 
	{
		// Check runs first, so a Die2 set by a stomp is handled by the Die2 block at the end of
		// this same Update.
		Check ();
		Die ();
		DieBurn ();
		RaycastCheckDirection ();
		attack = EnemyState.Attack;
		idle = EnemyState.Idle;
		frozen = EnemyState.Frozen;
		if (EnemyState.Frozen) 
		{
			gameObject.layer = 10;
			stompable.setTeen(false);
			// Until a parent is found, every frozen frame re-enables ground and zeroes gravity
			// through TurnOffGravity, which also makes the Rigidbody2D kinematic.
			if (!checkParent) 
			{
				ground.SetActive (true);
				TurnOffGravity ();
			}
			// When something parents this transform while it is frozen, the ground object is
			// switched off, checkParent latches, and two AISimpleWalk flags are cleared.
			if (gameObject.transform.parent != null) 
			{
				ground.SetActive (false);
				checkParent = true;
				aiSimpleWalk.AvoidFalling = false;
				aiSimpleWalk.CheckRangerPlayer = false;
			}
		} 
		else
		{
			// While any death flag is set, the layer and setTeen value chosen by the death
			// handlers are left as they are.
			if (!EnemyState.Die1 && !EnemyState.Die2 && !EnemyState.DieBurn) 
			{
				gameObject.layer = 12;
				stompable.setTeen(true);
			}
			// Runs on every frame the enemy is not frozen, reapplying gravity scale 1 and
			// controller gravity -15 and detaching it from any parent.
			TurnOnGravity ();
			ground.SetActive (false);
			gameObject.transform.SetParent (null);
		}
		if(EnemyState.Die2)
		{
			gameObject.layer = 0;
			if (!checkDie2) 
			{
				checkDie2 = true;
				PersistentSingleton<GameManager>.Instance.AddPoints (PersistentSingleton<GameManager>.Instance.PointDemEnemy*2);
				// The text is set on the textPoint object before Instantiate makes the floating
				// score 0.8 above the enemy.
				textPoint.GetComponent<MoveText>().SetText(PersistentSingleton<GameManager>.Instance.PointDemEnemy*2);
				var pos = new Vector3 (transform.position.x, transform.position.y + 0.8f, transform.position.z);
				GameObject points = Instantiate(textPoint, pos, Quaternion.identity) as GameObject;
				PersistentSingleton<GameManager>.Instance.demEnemy++;
				PersistentSingleton<GameManager>.Instance.PointDemEnemy = PersistentSingleton<GameManager>.Instance.PointDemEnemy*2;
			}
			gameObject.tag = "Untagged";
			// Squashes the body to 30% height while it waits to be destroyed.
			transform.localScale = new Vector3(1,0.3f,1);
			aiSimpleWalk.SetSpeedRun (0);
			stompable.setTeen(false);
			// Called on every Die2 frame; the first coroutine to finish destroys the object 0.5 s
			// after the stomp.
			StartCoroutine ("WaitForDie2");
			_controller.State.IsCollidingAbove = false;
			_controller.State.IsCollidingRight = false;
			_controller.State.IsCollidingLeft = false;
		}
	}
	/// <summary>
	/// Sets check back to true 0.5 s after a stomp was handled.
	/// </summary>
	IEnumerator WaitForHeath()
	{
		yield return new WaitForSeconds (0.5f);
		check = true;
	}
	IEnumerator WaitForDie2()
	{
		yield return new WaitForSeconds (0.5f);
		Destroy (this.gameObject);
	}
	void Check()
	{
		// A stomp is handled only while check is true: it sets Die2 and plays EnemyStomp when a
		// clip is assigned.
		if (stompable.hit) 
		{
			if (check) 
			{
				check = false;
				StartCoroutine ("WaitForHeath");
				EnemyState.Die2 = true;
				if (EnemyStomp != null) 
				{
					PersistentSingleton<SoundsManager>.Instance.PlaySound (EnemyStomp, transform.position);
				}
			}
		} 
		// Any death flag clears Attack and Idle, so no more idle or attack coroutines start.
		if (EnemyState.Die1 || EnemyState.Die2 || EnemyState.DieBurn) 
		{
			stompable.setTeen(false);
			EnemyState.Attack = false;
			EnemyState.Idle = false;
		} 
		else 
		{
			// coFire and checkAttack limit each attack phase to one Fire call, made at once by the
			// zero delay; WaitForAttack ends the phase one second later.
			if (EnemyState.Attack && !checkAttack && !EnemyState.Frozen && !stompable.hit && !coFire)
			{
				checkAttack = true;
				checkIdle = false;
				coFire = true;
				Invoke ("Fire", 0f);
				StartCoroutine ("WaitForAttack");
			}
			// The checkIce latch makes one ice cube and one six-second WaitForFrozen per freeze,
			// even though Frozen stays set for many frames.
			if (EnemyState.Frozen) 
			{
				stompable.setTeen(false);
				EnemyState.Idle = false;
				EnemyState.Attack = false;
				if (checkIce==false) 
				{
					Invoke ("Ice", 0f);
					checkIce = true;
					StartCoroutine ("WaitForFrozen");
				}
			}
			// Entering Idle clears checkAttack so the next Attack can fire again; with timeIdle 3
			// the enemy idles 3 s, attacks 1 s, and repeats about every 4 s.
			if (EnemyState.Idle && !checkIdle && !stompable.hit) 
			{
				EnemyState.Frozen = false;
				checkIdle = true;
				EnemyState.Attack = false;
				checkAttack = false;
				StartCoroutine ("WaitForIdle");
			}
		} 
	}
	/// <summary>
	/// The clone is placed 0.87 times localScale.x behind the enemy's x and posCloneFire.y above
	/// it: a scale x of 1 puts it 0.87 to the left, a scale x of -1 puts it 0.87 to the right.
	/// </summary>
	void Fire()
	{
		var pos = new Vector3 (this.transform.position.x, this.transform.position.y, this.transform.position.z);
		GameObject clone = Instantiate(FireE08, pos, Quaternion.identity) as GameObject;
		clone.transform.position = new Vector3 (transform.position.x-transform.localScale.x*0.87f, transform.position.y+posCloneFire.y, transform.position.z);

		// When the walker's GoesRightInitially is true, the clone is flipped before its speed is
		// set; it is given SpeedFire.x either way.
		if (aiSimpleWalk.GoesRightInitially) 
		{ 
			clone.GetComponent<AISimpleWalk> ().Flip ();
			clone.GetComponent<AISimpleWalk> ().SetSpeedRun (SpeedFire.x);
		} 
		else
		{
			clone.GetComponent<AISimpleWalk> ().SetSpeedRun (SpeedFire.x);
		}
	}
	/// <summary>
	/// After six seconds the freeze ends: the ice cube is destroyed, stomping is re-enabled, the
	/// enemy returns to Idle, and both latches are cleared so the cycle restarts.
	/// </summary>
	IEnumerator WaitForFrozen()
	{
		yield return new WaitForSeconds (6);
		EnemyState.Frozen = false;
		Object.DestroyObject (cloneIce);
		stompable.setTeen(true);
		checkIce=false;
		EnemyState.Idle = true;
		gameObject.transform.SetParent (null);
		checkIdle = false;
		checkAttack = false;
	}
	/// <summary>
	/// Ends the attack phase after one second and clears coFire so a later Attack can fire.
	/// </summary>
	IEnumerator WaitForAttack()
	{
		yield return new WaitForSeconds (1f);
		EnemyState.Attack = false;
		EnemyState.Idle = true;
		coFire = false;
	}
	/// <summary>
	/// After timeIdle seconds, switches from Idle to Attack, which Check turns into a shot.
	/// </summary>
	IEnumerator WaitForIdle()
	{
		yield return new WaitForSeconds (timeIdle);
		EnemyState.Attack = true;
		EnemyState.Idle = false;
	}
	/// <summary>
	/// The ice cube is made a child of the enemy so it moves with it, then placed 0.4 above the
	/// pivot and 0.03 times localScale.x to the side.
	/// </summary>
	public void Ice()
	{
		
		var pos = transform.position;
		cloneIce = Instantiate(CubeIce, pos, Quaternion.identity) as GameObject;
		var pos2 = new Vector3 (transform.position.x+transform.localScale.x*0.03f, transform.position.y+0.4f, transform.position.z);
		cloneIce.transform.SetParent (transform);
		cloneIce.transform.position = pos2;
	}
	/// <summary>
	/// Enemy-against-enemy contact is only checked while both are tagged Enemy. For each listed
	/// enemy type, a dangerous state kills this one with Die1 and a hit effect, and records a
	/// direction from the stompable side hit; any other side contact flips the walker instead.
	/// </summary>
	public void OnTriggerEnter2D(Collider2D collider2D)
	{
		if (collider2D.tag == "Enemy" && this.gameObject.tag == "Enemy")
		{
			gameObj = collider2D.gameObject;
			if (gameObj.GetComponent<Enemy1> () != null && collider2D.tag == "Enemy")
			{
				// Enemy1 and EnemyE03IdleBullet count as dangerous when running fast, ready to
				// run, spinning, or frozen while held.
				if (gameObj.GetComponent<Enemy1> ().EnemyState.RunFast || 
					gameObj.GetComponent<Enemy1> ().EnemyState.RunReady || 
					gameObj.GetComponent<Enemy1> ().EnemyState.Spin ||
					(gameObj.GetComponent<Enemy1> ().EnemyState.Frozen && gameObj.GetComponent<Enemy1>().FrozenHold)) 
				{
					this.EnemyState.Die1 = true;
					HitDie ();
					if (stompable.hitLeft) 
					{ 
						direction = 1;
						Debug.Log ("left");
					}
					if (stompable.hitRight) 
					{
						direction = -1;
					}
				} 
				else if(stompable.hitLeft || stompable.hitRight)
				{
					aiSimpleWalk.Flip ();
				}
			}

			if (gameObj.GetComponent<EnemyE03IdleBullet> () != null && collider2D.tag == "Enemy")
			{
				if (gameObj.GetComponent<EnemyE03IdleBullet> ().EnemyState.RunFast || 
					gameObj.GetComponent<EnemyE03IdleBullet> ().EnemyState.RunReady || 
					gameObj.GetComponent<EnemyE03IdleBullet> ().EnemyState.Spin ||
					(gameObj.GetComponent<EnemyE03IdleBullet> ().EnemyState.Frozen && gameObj.GetComponent<EnemyE03IdleBullet>().FrozenHold)) 
				{
					this.EnemyState.Die1 = true;
					HitDie ();
					if (stompable.hitLeft) 
					{ 
						direction = 1;
						Debug.Log ("left");
					}
					if (stompable.hitRight) 
					{
						direction = -1;
					}
				} 
				else if(stompable.hitLeft || stompable.hitRight)
				{
					aiSimpleWalk.Flip ();
				}
			}

			// EnemyE00 is dangerous when running fast, ready to run, or frozen while held; its
			// spin state is not checked.
			if (gameObj.GetComponent<EnemyE00> () != null && collider2D.tag == "Enemy")
			{
				if (gameObj.GetComponent<EnemyE00> ().EnemyState.RunFast || 
					gameObj.GetComponent<EnemyE00> ().EnemyState.RunReady || 
					(gameObj.GetComponent<EnemyE00> ().EnemyState.Frozen && gameObj.GetComponent<EnemyE00>().FrozenHold)) 
				{
					this.EnemyState.Die1 = true;
					HitDie ();
					if (stompable.hitLeft) 
					{ 
						direction = 1;
						Debug.Log ("left");
					}
					if (stompable.hitRight) 
					{
						direction = -1;
					}
				} 
				else if(stompable.hitLeft || stompable.hitRight)
				{
					aiSimpleWalk.Flip ();
				}
			}

			// EnemyE01, EnemyE16 and their IdleBullet variants are dangerous only when spinning or
			// frozen while held.
			if (gameObj.GetComponent<EnemyE01> () != null && collider2D.tag == "Enemy")
			{
				if (gameObj.GetComponent<EnemyE01> ().EnemyState.Spin ||
					(gameObj.GetComponent<EnemyE01> ().EnemyState.Frozen && gameObj.GetComponent<EnemyE01>().FrozenHold)) 
				{
					this.EnemyState.Die1 = true;
					HitDie ();
					if (stompable.hitLeft) 
					{ 
						direction = 1;
						Debug.Log ("left");
					}
					if (stompable.hitRight) 
					{
						direction = -1;
					}
				} 
				else if(stompable.hitLeft || stompable.hitRight)
				{
					aiSimpleWalk.Flip ();
				}
			}

			if (gameObj.GetComponent<EnemyE01IdleBullet> () != null && collider2D.tag == "Enemy")
			{
				if (gameObj.GetComponent<EnemyE01IdleBullet> ().EnemyState.Spin ||
					(gameObj.GetComponent<EnemyE01IdleBullet> ().EnemyState.Frozen && gameObj.GetComponent<EnemyE01IdleBullet>().FrozenHold)) 
				{
					this.EnemyState.Die1 = true;
					HitDie ();
					if (stompable.hitLeft) 
					{ 
						direction = 1;
						Debug.Log ("left");
					}
					if (stompable.hitRight) 
					{
						direction = -1;
					}
				} 
				else if(stompable.hitLeft || stompable.hitRight)
				{
					aiSimpleWalk.Flip ();
				}
			}

			if (gameObj.GetComponent<EnemyE16> () != null && collider2D.tag == "Enemy")
			{
				if (gameObj.GetComponent<EnemyE16> ().EnemyState.Spin ||
					(gameObj.GetComponent<EnemyE16> ().EnemyState.Frozen && gameObj.GetComponent<EnemyE16>().FrozenHold)) 
				{
					this.EnemyState.Die1 = true;
					HitDie ();
					if (stompable.hitLeft) 
					{ 
						direction = 1;
					}
					if (stompable.hitRight) 
					{
						direction = -1;
					}
				} 
				else if(stompable.hitLeft || stompable.hitRight)
				{
					aiSimpleWalk.Flip ();
				}
			}

			if (gameObj.GetComponent<EnemyE16IdleBullet> () != null && collider2D.tag == "Enemy")
			{
				if (gameObj.GetComponent<EnemyE16IdleBullet> ().EnemyState.Spin ||
					(gameObj.GetComponent<EnemyE16IdleBullet> ().EnemyState.Frozen && gameObj.GetComponent<EnemyE16IdleBullet>().FrozenHold)) 
				{
					this.EnemyState.Die1 = true;
					HitDie ();
					if (stompable.hitLeft) 
					{ 
						direction = 1;
					}
					if (stompable.hitRight) 
					{
						direction = -1;
					}
				} 
				else if(stompable.hitLeft || stompable.hitRight)
				{
					aiSimpleWalk.Flip ();
				}
			}

			// The remaining types are dangerous only when they are frozen while held.
			if (gameObj.GetComponent<EnemyE02> () != null && collider2D.tag == "Enemy")
			{
				if (gameObj.GetComponent<EnemyE02> ().EnemyState.Frozen && gameObj.GetComponent<EnemyE02>().FrozenHold) 
				{
					this.EnemyState.Die1 = true;
					HitDie ();
					if (stompable.hitLeft) 
					{ 
						direction = 1;
					}
					if (stompable.hitRight) 
					{
						direction = -1;
					}
				} 
				else if(stompable.hitLeft || stompable.hitRight)
				{
					aiSimpleWalk.Flip ();
				}
			}

			if (gameObj.GetComponent<EnemyE02IdleBullet> () != null && collider2D.tag == "Enemy")
			{
				if (gameObj.GetComponent<EnemyE02IdleBullet> ().EnemyState.Frozen && gameObj.GetComponent<EnemyE02IdleBullet>().FrozenHold) 
				{
					this.EnemyState.Die1 = true;
					HitDie ();
					if (stompable.hitLeft) 
					{ 
						direction = 1;
					}
					if (stompable.hitRight) 
					{
						direction = -1;
					}
				} 
				else if(stompable.hitLeft || stompable.hitRight)
				{
					aiSimpleWalk.Flip ();
				}
			}

			if (gameObj.GetComponent<EnemyE04> () != null && collider2D.tag == "Enemy")
			{
				if (gameObj.GetComponent<EnemyE04> ().EnemyState.Frozen && gameObj.GetComponent<EnemyE04>().FrozenHold) 
				{
					this.EnemyState.Die1 = true;
					HitDie ();
					if (stompable.hitLeft) 
					{ 
						direction = 1;
					}
					if (stompable.hitRight) 
					{
						direction = -1;
					}
				} 
				else if(stompable.hitLeft || stompable.hitRight)
				{
					aiSimpleWalk.Flip ();
				}
			}

			if (gameObj.GetComponent<EnemyE07> () != null && collider2D.tag == "Enemy")
			{
				if (gameObj.GetComponent<EnemyE07> ().EnemyState.Frozen && gameObj.GetComponent<EnemyE07>().FrozenHold) 
				{
					this.EnemyState.Die1 = true;
					HitDie ();
					if (stompable.hitLeft) 
					{ 
						direction = 1;
					}
					if (stompable.hitRight) 
					{
						direction = -1;
					}
				} 
				else if(stompable.hitLeft || stompable.hitRight)
				{
					aiSimpleWalk.Flip ();
				}
			}

			if (gameObj.GetComponent<EnemyE07B> () != null && collider2D.tag == "Enemy")
			{
				if (gameObj.GetComponent<EnemyE07B> ().EnemyState.Frozen && gameObj.GetComponent<EnemyE07B>().FrozenHold) 
				{
					this.EnemyState.Die1 = true;
					HitDie ();
					if (stompable.hitLeft) 
					{ 
						direction = 1;
					}
					if (stompable.hitRight) 
					{
						direction = -1;
					}
				} 
				else if(stompable.hitLeft || stompable.hitRight)
				{
					aiSimpleWalk.Flip ();
				}
			}

			if (gameObj.GetComponent<EnemyE10> () != null && collider2D.tag == "Enemy")
			{
				if (gameObj.GetComponent<EnemyE10> ().EnemyState.Frozen && gameObj.GetComponent<EnemyE10>().FrozenHold) 
				{
					this.EnemyState.Die1 = true;
					HitDie ();
					if (stompable.hitLeft) 
					{ 
						direction = 1;
					}
					if (stompable.hitRight) 
					{
						direction = -1;
					}
				} 
				else if(stompable.hitLeft || stompable.hitRight)
				{
					aiSimpleWalk.Flip ();
				}
			}

			if (gameObj.GetComponent<EnemyE11> () != null && collider2D.tag == "Enemy")
			{
				if (gameObj.GetComponent<EnemyE11> ().EnemyState.Frozen && gameObj.GetComponent<EnemyE11>().FrozenHold) 
				{
					this.EnemyState.Die1 = true;
					HitDie ();
					if (stompable.hitLeft) 
					{ 
						direction = 1;
					}
					if (stompable.hitRight) 
					{
						direction = -1;
					}
				} 
				else if(stompable.hitLeft || stompable.hitRight)
				{
					aiSimpleWalk.Flip ();
				}
			}

			if (gameObj.GetComponent<EnemyE12> () != null && collider2D.tag == "Enemy")
			{
				if (gameObj.GetComponent<EnemyE12> ().EnemyState.Frozen && gameObj.GetComponent<EnemyE12>().FrozenHold) 
				{
					this.EnemyState.Die1 = true;
					HitDie ();
					if (stompable.hitLeft) 
					{ 
						direction = 1;
					}
					if (stompable.hitRight) 
					{
						direction = -1;
					}
				} 
				else if(stompable.hitLeft || stompable.hitRight)
				{
					aiSimpleWalk.Flip ();
				}
			}

			if (gameObj.GetComponent<EnemyE13> () != null && collider2D.tag == "Enemy")
			{
				if (gameObj.GetComponent<EnemyE13> ().EnemyState.Frozen && gameObj.GetComponent<EnemyE13>().FrozenHold) 
				{
					this.EnemyState.Die1 = true;
					HitDie ();
					if (stompable.hitLeft) 
					{ 
						direction = 1;
					}
					if (stompable.hitRight) 
					{
						direction = -1;
					}
				} 
				else if(stompable.hitLeft || stompable.hitRight)
				{
					aiSimpleWalk.Flip ();
				}
			}

			if (gameObj.GetComponent<EnemyE14> () != null && collider2D.tag == "Enemy")
			{
				if (gameObj.GetComponent<EnemyE14> ().EnemyState.Frozen && gameObj.GetComponent<EnemyE14>().FrozenHold) 
				{
					this.EnemyState.Die1 = true;
					HitDie ();
					if (stompable.hitLeft) 
					{ 
						direction = 1;
					}
					if (stompable.hitRight) 
					{
						direction = -1;
					}
				} 
				else if(stompable.hitLeft || stompable.hitRight)
				{
					aiSimpleWalk.Flip ();
				}
			}

			if (gameObj.GetComponent<EnemyE15> () != null && collider2D.tag == "Enemy")
			{
				if (gameObj.GetComponent<EnemyE15> ().EnemyState.Frozen && gameObj.GetComponent<EnemyE15>().FrozenHold) 
				{
					this.EnemyState.Die1 = true;
					HitDie ();
					if (stompable.hitLeft) 
					{ 
						direction = 1;
					}
					if (stompable.hitRight) 
					{
						direction = -1;
					}
				} 
				else if(stompable.hitLeft || stompable.hitRight)
				{
					aiSimpleWalk.Flip ();
				}
			}
		}
		// A ProjectileMain hit reads its NameProjectile: "Fire" kills with Die1, and "Ice" freezes
		// the enemy only when it is not already frozen.
		if (collider2D.tag == "ProjectileMain" && this.gameObject.tag == "Enemy")
		{
			if(collider2D.gameObject.GetComponent<ProjectileB>().NameProjectile=="Fire")
				this.EnemyState.Die1 =true;
			if(collider2D.gameObject.GetComponent<ProjectileB>().NameProjectile=="Ice" && !EnemyState.Frozen)
				this.EnemyState.Frozen =true;
		} 
		if(collider2D.tag == "Kill" && this.gameObject.tag == "Enemy")
			this.EnemyState.Die1 =true;
		if(collider2D.tag == "KillAll" && this.gameObject.tag == "Enemy")
			this.EnemyState.Die1 =true;
		// Thung contact uses the Die2 squash death with its doubling score, not the Die1 jump.
		if(collider2D.tag == "Thung" && this.gameObject.tag == "Enemy")
			this.EnemyState.Die2 =true;
		if(collider2D.tag == "Boom" && this.gameObject.tag == "Enemy")
			this.EnemyState.Die1 =true;
		// Disable removes the enemy at once, with no score and no animation.
		if(collider2D.tag == "Disable" && this.gameObject.tag == "Enemy")
			Destroy(this.gameObject);
		// Lava does not require the Enemy tag, so it still sets DieBurn after a death path has
		// untagged the object.
		if (collider2D.tag == "Lava")
			EnemyState.DieBurn = true;
	}
	/// <summary>
	/// While Die1 is set, each frame keeps the enemy untagged, on layer 0 and without collisions,
	/// and awards PointsToAdd only once. The jump target is EndValueDie scaled by facing: at (10,3)
	/// with localScale.x -1 and EndValueDie (2,-5) it is (8,-2), with z forced to 0.
	/// </summary>
	void Die()
	{
		if (EnemyState.Die1) 
		{
			stompable.setTeen(false);
			if (!checkDie1) 
			{
				checkDie1 = true;
				PersistentSingleton<GameManager>.Instance.AddPoints (PointsToAdd);
				textPoint.GetComponent<MoveText>().SetText(PointsToAdd);
				var pos = new Vector3 (transform.position.x, transform.position.y + 0.8f, transform.position.z);
				GameObject points = Instantiate(textPoint, pos, Quaternion.identity) as GameObject;
			}
			this.gameObject.layer = 0;
			this.gameObject.tag = "Untagged";
			aiSimpleWalk.AvoidFalling = false;
			EnemyState.Idle =false;
			_controller.CollisionsOff();
			var DesPos = new Vector3 (transform.position.x + transform.localScale.x * EndValueDie.x, transform.position.y + EndValueDie.y, 0);
			if (myAnim0 == null || !myAnim0.IsPlaying())
			{
				// One jump of height HightDie lasting 2 s, the same length as the WaitForDie delay
				// before destruction.
				myAnim0 = transform.DOJump (DesPos, HightDie, 1, 2, false);
			}
			StartCoroutine ("WaitForDie");
		}
	}
	IEnumerator WaitForDie()
	{
		yield return new WaitForSeconds (2);
		Destroy (this.gameObject);
	}
	/// <summary>
	/// Casts rays left and right from 0.15 and 0.55 above the pivot, RayLength long, against
	/// LayerMask. A hit on the left sets direction to 1 and a hit on the right sets -1; the right
	/// is tested last, so it wins when both hit.
	/// </summary>
	void RaycastCheckDirection()
	{
		Vector2 rayOrigin  = new Vector2(transform.position.x,transform.position.y+0.15f);
		Vector2 rayOrigin2 = new Vector2(transform.position.x,transform.position.y+0.55f);
		rayCheckRight1 = CorgiRayCast (rayOrigin, Vector2.right, RayLength, LayerMask, true, Color.yellow);
		rayCheckLeft1 = CorgiRayCast (rayOrigin, Vector2.left, RayLength, LayerMask, true, Color.yellow);
		rayCheckRight2 = CorgiRayCast (rayOrigin2, Vector2.right, RayLength, LayerMask, true, Color.yellow);
		rayCheckLeft2 = CorgiRayCast (rayOrigin2, Vector2.left, RayLength, LayerMask, true, Color.yellow);
		if (rayCheckLeft1 || rayCheckLeft2) 
		{
			direction = 1;
		}
		if (rayCheckRight1 || rayCheckRight2) 
		{
			direction = -1;
		}
	}
	/// <summary>
	/// Draws the ray in the scene view on every call, then returns the Physics2D hit, which is true
	/// in a bool test only when a collider was hit.
	/// </summary>
	public static RaycastHit2D CorgiRayCast(Vector2 rayOriginPoint, Vector2 rayDirection, float rayDistance, LayerMask mask, bool debug, Color color)
	{
		Debug.DrawRay (rayOriginPoint, rayDirection * rayDistance, color);
		return Physics2D.Raycast (rayOriginPoint, rayDirection, rayDistance, mask);
	}
	/// <summary>
	/// Spawns the hit effect 0.2 above the pivot and destroys it after 0.5 s.
	/// </summary>
	void HitDie()
	{
		var pos = new Vector2(transform.position.x,transform.position.y+0.2f);
		GameObject clonehit = Instantiate(Hiteffect,pos,Quaternion.identity) as GameObject;
		if (clonehit != null) 
		{
			Destroy (clonehit, 0.5f);
		}
	}
	/// <summary>
	/// Zeroing both the Rigidbody2D gravity and the controller gravity, and making the body
	/// kinematic, keeps the frozen enemy hanging where it is.
	/// </summary>
	void TurnOffGravity()
	{
		GetComponent<Rigidbody2D> ().gravityScale = 0;
		_controller.Gravity = 0;
		GetComponent<Rigidbody2D>().isKinematic = true;
	}
	void TurnOnGravity()
	{
		GetComponent<Rigidbody2D> ().gravityScale = 1;
		_controller.Gravity = -15;
	}
	public void SetHoldUp(bool x)
	{
		HoldUp=x;
	}
	/// <summary>
	/// On the first frame of DieBurn, spawns FireBurn as a child and schedules the enemy's
	/// destruction after 0.5 s, which takes the child with it; the tag and layer are cleared on
	/// every frame.
	/// </summary>
	void DieBurn()
	{
		if (EnemyState.DieBurn) 
		{
			gameObject.tag = "Untagged";
			gameObject.layer = 0;
			if (!checkBurn) 
			{
				checkBurn = true;
				var pos = new Vector3 (this.transform.position.x, this.transform.position.y, this.transform.position.z);
				GameObject clone = Instantiate(FireBurn, pos, Quaternion.identity) as GameObject;
				clone.transform.SetParent (transform);
				Destroy (this.gameObject,0.5f);
			}
		}
	}
}
