/*
 * Drives a boss built from five child objects, each with an EnemyBossB04, through a cycle of
 * phases held in bool flags: bossRight, bossLeft, bossHitLeft and bossHitRight. Update calls one
 * check method per phase every frame, and each returns at once unless its phase flag is set and
 * the boss is alive. Within a phase, the boss walks through aiSimpleWalk until the controller
 * reports a side collision. Timed coroutines then lower or raise children and flip the flags that
 * lead to the next step. Other scripts feed events in through the public setters (movement, hits,
 * exposure, CheckBossDown), and the phase methods and coroutines consume and clear them.
 */
using UnityEngine;
using System.Collections;

public class ControllerBossB04 : MonoBehaviour {
	public ControllerEnemy _controller;
	public GameObject chil1;
	public GameObject chil2;
	public GameObject chil3;
	public GameObject chil4;
	public GameObject chil5;
	/// <summary>
	/// Passed to aiSimpleWalk.SetSpeedRun while the boss is walking; SetSpeedRun(0) is used to stop
	/// it.
	/// </summary>
	public float speed = 2f;

	public AISimpleWalkBoss aiSimpleWalk;
	/// <summary>
	/// These private flags are the whole state machine. Most are set in one place and cleared in
	/// one or more of the delayed coroutines, so changing one flag's timing can leave another
	/// phase's guard stuck.
	/// </summary>
	private bool MoveLeft = false;
	private bool MoveRight = false;
	private bool enableBossRight = false;
	private bool enableBossLeft = false;
	private bool hit = false;
	private bool bossRight = false;
	private bool bossLeft = false;
	private bool bossDie = false;
	private bool checkMoveLeft = false;
	private bool bossRightUp = false;
	private bool startPlay = false;
	private bool checkBossDie = false;
	public GameObject spawmSnakeDie;
	public GameObject EffectSnakeDie;
	private bool checkHitBoss = false;
	private bool CheckBossDown = false;
	private bool checkHit = false;
	private bool checkHitLeft = false;
	private bool bossHitLeft = false;
	private bool bossHitRight = false;
	private bool enableBoss = false;
	private bool moveLeftHit = false;
	private bool checkMoveRight = false;
	private bool BossLeftHit = false;
	private bool checkLeftHit = false;
	private bool checkHitUp = false;
	private bool BossRightHit = false;
	private bool hitLeft = false;
	private bool bossLeftUp = false;
	private bool checkRightHit = false;
	private bool checkHitLeftHit = false;
	private bool checkHitRightHit = false;
	private bool checkNoHitBoss = false;
	/// <summary>
	/// Stored by SetDemJumpBoss and forwarded to chil1 and chil5.
	/// </summary>
	private int dem;
	// Use this for initialization
	void Start () {
		// Of the five children, only chil5 starts with SetBoss(true), and only chil5 is told the
		// game has started.
		chil1.GetComponent<EnemyBossB04> ().SetBoss (false);
		chil2.GetComponent<EnemyBossB04> ().SetBoss (false);
		chil3.GetComponent<EnemyBossB04> ().SetBoss (false);
		chil4.GetComponent<EnemyBossB04> ().SetBoss (false);
		chil5.GetComponent<EnemyBossB04> ().SetBoss (true);
		chil5.GetComponent<EnemyBossB04> ().SetCheckStartGame (true);
		// After 3 seconds, chil2 and chil4 are raised.
		StartCoroutine ("WaitForStart");

		// Starts the cycle in the bossRight phase, so CheckBossRight is the first phase method
		// that does any work.
		bossRight = true;
		_controller.SetVerticalForce (0);
	}

	IEnumerator WaitForStart()
	{
		yield return new WaitForSeconds (3);
		chil2.GetComponent<EnemyBossB04> ().SetStartPlayNoBoss (true);
		chil4.GetComponent<EnemyBossB04> ().SetStartPlayNoBoss (true);
		chil2.GetComponent<EnemyBossB04> ().EnemyState.Up = true;
		chil4.GetComponent<EnemyBossB04> ().EnemyState.Up = true;
		startPlay = false;
		checkMoveLeft = false;
		checkMoveRight = false;
	}

	/// <summary>
	/// Runs through Invoke 3 seconds after death. It disables the player's jump, shoot and free
	/// movement, zeroes their horizontal force, and then shows the stage-clear UI.
	/// </summary>
	void DelayStateClear()
	{
		PersistentSingleton<GameManager>.Instance.Player.BehaviorState.CanJump = false ;
		PersistentSingleton<GameManager>.Instance.Player.BehaviorState.CanShoot  = false ;
		PersistentSingleton<GameManager>.Instance.Player.BehaviorState.CanMoveFreely  = false ;
		
		PersistentSingleton<GameManager>.Instance.Player.BehaviorState.Stop = false ;
		PersistentSingleton<GameManager>.Instance.Player.BehaviorState.Running = false ;
		PersistentSingleton<GameManager>.Instance.Player.BehaviorState.RunFast = false ;
		PersistentSingleton<GameManager>.Instance.Player.JumpEnabled = false ;
		PersistentSingleton<GameManager>.Instance.Player._controller.SetHorizontalForce(0f);
		UIManager.Instance.SetActiveStageClear (true);
	}
	// Update is called once per frame
	void Update () {
		// checkBossDie latches, so the death sequence runs only once even though bossDie stays
		// true.
		if (bossDie && !checkBossDie) {
			checkBossDie = true;

			UIManager.Instance.SetEndLevel(true);
			Instantiate (spawmSnakeDie, transform.position, Quaternion.identity);
			Instantiate (EffectSnakeDie, transform.position, Quaternion.identity);
			
			PersistentSingleton<GameManager>.Instance.Player.SetNeverDie(true);
			Invoke("DelayStateClear",3);
			if (gameObject != null) {
				// The 4-second destroy delay outlasts the 3-second Invoke, so DelayStateClear
				// still fires. Unity cancels pending Invokes once the object is destroyed.
				Destroy(gameObject,4f);
			}
			// Stores the value 3 under the PlayerPrefs key "Boss".
			PlayerPrefs.SetInt("Boss",3);
		}

		// Vertical force and scale are reset every frame, which overrides any change made to them
		// elsewhere.
		_controller.SetVerticalForce (0);
		transform.localScale = new Vector3 (1, 1, 1);
		// All four phase methods are called in order. Each one exits early unless its own phase
		// flag is set.
		CheckBossRight ();
		CheckBossLeftHit();
		CheckBossLeft ();
		CheckBossRightHit();
	}

	/// <summary>
	/// Right-side phase: walk one way, then back, then expose a child that can be hit. Two hits
	/// move the cycle to the bossHitRight phase; no hit sends it to bossLeft.
	/// </summary>
	private void CheckBossRight ()
	{
		if (!bossRight || bossDie)
			return;

		// First leg: walk until colliding on the left, then stop and lower chil2 and chil4.
		// checkMoveLeft keeps this from re-firing while WaitForDownChil2and4 runs; that coroutine
		// sets MoveRight 3.8 s later.
		if (MoveLeft && !enableBossRight && !checkMoveLeft) {
			if (!_controller.State.IsCollidingLeft) {
				aiSimpleWalk.SetSpeedRun (speed);
			} else {
				aiSimpleWalk.SetSpeedRun (0);
				MoveLeft = false;
				chil2.GetComponent<EnemyBossB04> ().EnemyState.Down = true;
				chil4.GetComponent<EnemyBossB04> ().EnemyState.Down = true;
				StartCoroutine ("WaitForDownChil2and4");
				checkMoveLeft = true;
			}
		}

		// Second leg: walk until colliding on the right, then stop. WaitForDownChil1and3 sets
		// enableBossRight 3 seconds later, which opens the block below.
		if (MoveRight && !enableBossRight) {
			MoveLeft = false;
			if (!_controller.State.IsCollidingRight) {
				aiSimpleWalk.SetSpeedRun (speed);
			} else {
				aiSimpleWalk.SetSpeedRun (0);
				MoveRight = false;
				StartCoroutine ("WaitForDownChil1and3");
			}
		}


		// enableBoss latches, so chil5 is switched on only once per entry into this block.
		if (enableBossRight) {
			Debug.Log("enableBossRight");
			if (!enableBoss) {
				enableBoss = true;
				chil5.GetComponent<EnemyBossB04> ().SetBoss (true);
				chil5.GetComponent<EnemyBossB04> ().SetStartPlayBoss (true);
			}

			// A hit only counts after CheckBossDown has been reported. It starts
			// WaitForAttackBoss, which sets moveLeftHit about 2.1 s later. Without a hit, a
			// pending checkNoHitBoss request instead starts the 3-second WaitForStartLoop reset.
			if (hit && !bossRightUp && CheckBossDown) {
				hit = false;
				checkNoHitBoss = false;
				checkHitBoss = true;
				CheckBossDown = false;
				StartCoroutine ("WaitForAttackBoss");
			} else if (checkNoHitBoss) {
				checkNoHitBoss = false;
				StartCoroutine ("WaitForStartLoop");
			}


			// After an attack, walk left until colliding, lower four children, and let
			// WaitForUpBoss set bossRightUp 1.5 s later.
			if (MoveLeft && moveLeftHit) {
				if (!_controller.State.IsCollidingLeft) {
					aiSimpleWalk.SetSpeedRun (speed);
				} else {
					moveLeftHit = false;
					aiSimpleWalk.SetSpeedRun (0);
					chil2.GetComponent<EnemyBossB04> ().EnemyState.Down = true;
					chil3.GetComponent<EnemyBossB04> ().EnemyState.Down = true;
					chil4.GetComponent<EnemyBossB04> ().EnemyState.Down = true;
					chil5.GetComponent<EnemyBossB04> ().EnemyState.Down = true;
					MoveLeft = false;
					StartCoroutine ("WaitForUpBoss");
				}
			}

			// Second exposure, this time of chil1, whose SetBoss calls repeat every frame while
			// bossRightUp holds. A hit switches to the hit-right phase, and return skips the rest
			// of this frame. Otherwise, once CheckBossDown arrives, the phase hands over to
			// bossLeft; startPlay keeps that coroutine from starting twice during its 0.2 s delay.
			if (bossRightUp) {
				chil1.GetComponent<EnemyBossB04>().SetBoss(true);
					chil1.GetComponent<EnemyBossB04>().SetStartPlayBoss(true);
				if (hit) {
					hit = false;
					BossRightHit = true;
					bossLeft = false;
					bossRight = false;
					bossRightUp = false;
					checkHit = true;
					StartCoroutine("WaitForBossHitRight");
					return;
				} else if (CheckBossDown && !startPlay) {
					CheckBossDown = false;
					startPlay = true;
					StartCoroutine("WaitForStartRightToLeft");
				}
			}
		}
	}

	public void SetCheckBossDown(bool x)
	{
		CheckBossDown = x;
	}


	/// <summary>
	/// Shared by all four phases: after the children drop, exposure of the end child opens 1.5 s
	/// later.
	/// </summary>
	IEnumerator WaitForUpBoss()
	{
		yield return new WaitForSeconds(1.5f);
		bossRightUp = true;
	}

	/// <summary>
	/// Clears both side phases, then enters bossHitRight with its walk and exposure guards reset.
	/// </summary>
	IEnumerator WaitForBossHitRight()
	{
		yield return new WaitForSeconds(0.2f);
		bossHitLeft = false;
		bossHitRight = true;
		bossRight = false;
		bossLeft = false;
		enableBoss = false;
		checkMoveLeft = false;
		enableBossRight = false;
		checkNoHitBoss = false;
		checkMoveRight = false;
		bossRightUp = false;
		checkLeftHit = false;
	}

	/// <summary>
	/// checkHit is set by the hit branch before this delay ends. For example, a hit 0.1 s after
	/// this coroutine starts cancels the move to bossLeft, and the hit-right switch wins.
	/// </summary>
	IEnumerator WaitForStartRightToLeft()
	{
		yield return new WaitForSeconds(0.2f);

		if(!checkHit)
		{
			checkNoHitBoss = false;
			enableBoss = false;
			bossRightUp = false;
			enableBossRight = false;

			bossRightUp = false;
			bossRight = false;
			chil2.GetComponent<EnemyBossB04>().SetBoss(false);
			chil4.GetComponent<EnemyBossB04>().SetBoss(false);
			chil2.GetComponent<EnemyBossB04>().SetStartPlayNoBoss(true);
			chil4.GetComponent<EnemyBossB04>().SetStartPlayNoBoss(true);
			chil2.GetComponent<EnemyBossB04>().EnemyState.Up = true;
			chil4.GetComponent<EnemyBossB04>().EnemyState.Up = true;
			chil1.GetComponent<EnemyBossB04>().SetBoss(false);
			chil1.GetComponent<EnemyBossB04>().SetStartPlayBoss(false);
			startPlay = false;
			checkMoveLeft = false;
			checkMoveRight = false;
			bossLeft = true;
			checkLeftHit = false;
			
		}
		checkHit = false;
		startPlay = false;
	}
	
	
	/// <summary>
	/// Mirror of CheckBossRight with the sides swapped. The first leg stops on a right-side
	/// collision, and chil1 and chil5 trade roles. A second hit leads to bossHitLeft, and no hit
	/// returns the cycle to bossRight.
	/// </summary>
	private void CheckBossLeft ()
	{
		if (!bossLeft || bossDie)
			return;
		Debug.Log ("BossLeft ");
		if (MoveLeft && !enableBossRight && !checkMoveRight) {
			if (!_controller.State.IsCollidingRight) {
				aiSimpleWalk.SetSpeedRun (speed);
			} else {
				checkMoveRight = true;
				aiSimpleWalk.SetSpeedRun (0);
				chil2.GetComponent<EnemyBossB04> ().EnemyState.Down = true;
				chil4.GetComponent<EnemyBossB04> ().EnemyState.Down = true;
				MoveLeft = false;
				StartCoroutine ("WaitForDownChil2and4Left");
			}
		}
		
		if (MoveRight && !enableBossRight) {
			if (!_controller.State.IsCollidingLeft) {
				aiSimpleWalk.SetSpeedRun (speed);
			} else {
				aiSimpleWalk.SetSpeedRun (0);
				MoveRight = false;
				StartCoroutine ("WaitForDownChil3and5");
			}
		}
		
		
		if (enableBossRight) {
			if (!enableBoss) {
				enableBoss = true;
				chil1.GetComponent<EnemyBossB04> ().SetBoss (true);
				chil1.GetComponent<EnemyBossB04> ().SetStartPlayBoss (true);
				chil1.GetComponent<EnemyBossB04>().EnemyState.CoverIdle = true;
			}
			
			if (hit && !bossRightUp && CheckBossDown) {
				hit = false;
				checkNoHitBoss = false;
				checkHitBoss = true;
				CheckBossDown = false;
				StartCoroutine ("WaitForAttackBossLeft");
			} else if (checkNoHitBoss) {
				checkNoHitBoss = false;
				StartCoroutine ("WaitForStartLoop");
			}
			
			
			if (MoveLeft && moveLeftHit) {
				if (!_controller.State.IsCollidingRight) {
					aiSimpleWalk.SetSpeedRun (speed);
				} else {
					moveLeftHit = false;
					aiSimpleWalk.SetSpeedRun (0);
					chil2.GetComponent<EnemyBossB04> ().EnemyState.Down = true;
					chil3.GetComponent<EnemyBossB04> ().EnemyState.Down = true;
					chil4.GetComponent<EnemyBossB04> ().EnemyState.Down = true;
					chil1.GetComponent<EnemyBossB04> ().EnemyState.Down = true;
					MoveLeft = false;
					StartCoroutine ("WaitForUpBoss");
				}
			}
			
			
			if (bossRightUp) {

				chil5.GetComponent<EnemyBossB04>().SetBoss(true);
				chil5.GetComponent<EnemyBossB04>().SetStartPlayBoss(true);
				if (hit ) {
					hit = false;
					BossLeftHit = true;
					bossRight = false;
					bossLeft = false;
					checkHitLeft = true;
					hitLeft = true;

					bossRightUp = false;
					
					// hitLeft and BossLeftHit are set here but not read in this class.
					StartCoroutine("WaitForBossLeftToHitLeft");
					return;
				} else if (CheckBossDown && !startPlay) {
					CheckBossDown = false;
					startPlay = true;
					StartCoroutine("WaitForStartLeftToRight");
				}
			}
		}
	}

	/// <summary>
	/// Enters the bossHitLeft phase 0.2 s after the hit, clearing the guards that phase relies on.
	/// </summary>
	IEnumerator WaitForBossLeftToHitLeft()
	{
		yield return new WaitForSeconds(0.2f);
		bossLeft = false;
		bossHitRight = false;
		bossHitLeft = true;
		bossRight = false;
		enableBoss = false;
		checkMoveLeft = false;
		enableBossRight = false;
		checkNoHitBoss = false;
		checkMoveRight = false;
		bossRightUp = false;
		checkLeftHit = false;
	}
	
	/// <summary>
	/// Skipped when checkHitLeft was set by a hit during the 0.2 s delay. Otherwise it raises chil2
	/// and chil4, turns chil5 off, and returns the cycle to bossRight.
	/// </summary>
	IEnumerator WaitForStartLeftToRight()
	{
		yield return new WaitForSeconds(0.2f);
		if(!checkHitLeft)
		{
			chil2.GetComponent<EnemyBossB04>().SetBoss(false);
			chil4.GetComponent<EnemyBossB04>().SetBoss(false);
			chil2.GetComponent<EnemyBossB04>().SetStartPlayNoBoss(true);
			chil4.GetComponent<EnemyBossB04>().SetStartPlayNoBoss(true);
			chil2.GetComponent<EnemyBossB04>().EnemyState.Up = true;
			chil4.GetComponent<EnemyBossB04>().EnemyState.Up = true;
			chil5.GetComponent<EnemyBossB04>().SetBoss(false);
			chil5.GetComponent<EnemyBossB04>().SetStartPlayBoss(false);
			startPlay = false;
			checkNoHitBoss = false;
			checkMoveLeft = false;
			checkMoveRight = false;
			bossRight = true;
			enableBoss = false;
			checkLeftHit = false;
			bossRightUp = false;
			enableBossRight = false;
			bossLeft = false;
		}
		checkHitLeft = false;
		startPlay = false;
		bossRightUp = false;
	}
	
	/// <summary>
	/// A timeout after an exposure. If 3 seconds pass with no pending hit and no attack started, it
	/// closes the exposure, raises chil2 and chil4, turns chil5 off, and cancels MoveLeft.
	/// checkHitBoss is cleared either way, so the next timeout starts fresh.
	/// </summary>
	IEnumerator WaitForStartLoop()
	{
		yield return new WaitForSeconds(3);
		if (!hit && !checkHitBoss) {
			enableBossRight = false;
			enableBoss = false;
			chil2.GetComponent<EnemyBossB04> ().SetStartPlayNoBoss (true);
			chil4.GetComponent<EnemyBossB04> ().SetStartPlayNoBoss (true);
			chil2.GetComponent<EnemyBossB04> ().EnemyState.Up = true;
			chil4.GetComponent<EnemyBossB04> ().EnemyState.Up = true;
			chil5.GetComponent<EnemyBossB04> ().SetBoss (false);
			chil5.GetComponent<EnemyBossB04> ().SetStartPlayBoss (false);
			startPlay = false;
			checkMoveLeft = false;
			checkMoveRight = false;
			MoveLeft = false;
		}
		startPlay = false;
		checkHitBoss = false;

	}
	
	/// <summary>
	/// Turns off and raises chil1 through chil4, leaving chil5 untouched. Two seconds later it sets
	/// moveLeftHit, which lets the post-attack walk begin.
	/// </summary>
	IEnumerator WaitForAttackBossLeft()
	{
		yield return new WaitForSeconds (0.1f);
		chil2.GetComponent<EnemyBossB04>().SetBoss(false);
		chil3.GetComponent<EnemyBossB04>().SetBoss(false);
		chil4.GetComponent<EnemyBossB04>().SetBoss(false);
		chil1.GetComponent<EnemyBossB04>().SetBoss(false);
		
		chil2.GetComponent<EnemyBossB04>().SetStartPlayNoBoss(true);
		chil3.GetComponent<EnemyBossB04>().SetStartPlayNoBoss(true);
		chil4.GetComponent<EnemyBossB04>().SetStartPlayNoBoss(true);
		chil1.GetComponent<EnemyBossB04>().SetStartPlayNoBoss(true);
		
		chil2.GetComponent<EnemyBossB04>().EnemyState.Up = true;
		chil3.GetComponent<EnemyBossB04>().EnemyState.Up = true;
		chil4.GetComponent<EnemyBossB04>().EnemyState.Up = true;
		chil1.GetComponent<EnemyBossB04>().EnemyState.Up = true;

		yield return new WaitForSeconds (2);
		moveLeftHit = true;
	}
	
	/// <summary>
	/// Same as WaitForAttackBossLeft, but it resets chil5 instead of chil1.
	/// </summary>
	IEnumerator WaitForAttackBoss()
	{
		yield return new WaitForSeconds (0.1f);
		chil2.GetComponent<EnemyBossB04>().SetBoss(false);
		chil3.GetComponent<EnemyBossB04>().SetBoss(false);
		chil4.GetComponent<EnemyBossB04>().SetBoss(false);
		chil5.GetComponent<EnemyBossB04>().SetBoss(false);
		
		chil2.GetComponent<EnemyBossB04>().SetStartPlayNoBoss(true);
		chil3.GetComponent<EnemyBossB04>().SetStartPlayNoBoss(true);
		chil4.GetComponent<EnemyBossB04>().SetStartPlayNoBoss(true);
		chil5.GetComponent<EnemyBossB04>().SetStartPlayNoBoss(true);
		
		chil2.GetComponent<EnemyBossB04>().EnemyState.Up = true;
		chil3.GetComponent<EnemyBossB04>().EnemyState.Up = true;
		chil4.GetComponent<EnemyBossB04>().EnemyState.Up = true;
		chil5.GetComponent<EnemyBossB04>().EnemyState.Up = true;
		
		yield return new WaitForSeconds (2);
		moveLeftHit = true;
		
	}
	
	/// <summary>
	/// Total of 3 seconds from the stop: lowering happens after 1 second, and exposure opens 2
	/// seconds after that.
	/// </summary>
	IEnumerator WaitForDownChil1and3()
	{
		yield return new WaitForSeconds (1);
		chil1.GetComponent<EnemyBossB04> ().EnemyState.Down = true;
		chil3.GetComponent<EnemyBossB04> ().EnemyState.Down = true;
		chil2.GetComponent<EnemyBossB04>().EnemyState.CoverIdle = true;
		chil4.GetComponent<EnemyBossB04>().EnemyState.CoverIdle = true;
		yield return new WaitForSeconds (2);
		enableBossRight = true;
	}
	IEnumerator WaitForDownChil3and5()
	{
		yield return new WaitForSeconds (1);
		chil5.GetComponent<EnemyBossB04> ().EnemyState.Down = true;
		chil3.GetComponent<EnemyBossB04> ().EnemyState.Down = true;
		chil2.GetComponent<EnemyBossB04>().EnemyState.CoverIdle = true;
		chil4.GetComponent<EnemyBossB04>().EnemyState.CoverIdle = true;
		yield return new WaitForSeconds (2);
		enableBossRight = true;
	}
	
	IEnumerator WaitForUpChil1and3()
	{
		yield return new WaitForSeconds (1.5f);
		aiSimpleWalk.SetSpeedRun (speed);
	}

	/// <summary>
	/// After 1.5 s, chil1 and chil3 are raised and chil2 and chil4 cleared. The further 2.3 s wait
	/// gives the second leg its start.
	/// </summary>
	IEnumerator WaitForDownChil2and4()
	{
		yield return new WaitForSeconds (1.5f);
		chil1.GetComponent<EnemyBossB04> ().EnemyState.Up = true;
		chil3.GetComponent<EnemyBossB04> ().EnemyState.Up = true;
		chil2.GetComponent<EnemyBossB04> ().EnemyState.Down = false;
		chil4.GetComponent<EnemyBossB04> ().EnemyState.Down = false;
		chil1.GetComponent<EnemyBossB04> ().SetStartPlayNoBoss (true);
		chil3.GetComponent<EnemyBossB04> ().SetStartPlayNoBoss (true);
		yield return new WaitForSeconds (2.3f);
		MoveRight = true;
		MoveLeft = false;

	}

	IEnumerator WaitForDownChil2and4Left()
	{
		yield return new WaitForSeconds (1.5f);
		chil5.GetComponent<EnemyBossB04> ().EnemyState.Up = true;
		chil3.GetComponent<EnemyBossB04> ().EnemyState.Up = true;
		chil2.GetComponent<EnemyBossB04> ().EnemyState.Down = false;
		chil4.GetComponent<EnemyBossB04> ().EnemyState.Down = false;
		chil5.GetComponent<EnemyBossB04> ().SetStartPlayNoBoss (true);
		chil3.GetComponent<EnemyBossB04> ().SetStartPlayNoBoss (true);
		yield return new WaitForSeconds (2.3f);
		MoveRight = true;
		MoveLeft = false;
		
	}

	/// <summary>
	/// Hit-left phase. CheckBossDown triggers one attack, latched by checkLeftHit. Then the boss
	/// walks left, exposes chil1 through WaitForUpBoss, and on a hit moves to bossHitRight; with no
	/// hit it returns to bossLeft.
	/// </summary>
	private void CheckBossLeftHit ()
	{
		if (bossDie || !bossHitLeft)
			return;
		Debug.Log("BossLeftHit " + checkLeftHit);
		if (!checkLeftHit && CheckBossDown) {
			checkLeftHit = true;
			CheckBossDown = false;
			StartCoroutine ("WaitForAttackBoss");
		}
			
		if (MoveLeft && moveLeftHit) {
			if (!_controller.State.IsCollidingLeft) {
				aiSimpleWalk.SetSpeedRun (speed);
			} else {
				moveLeftHit = false;
				aiSimpleWalk.SetSpeedRun (0);
				chil2.GetComponent<EnemyBossB04> ().EnemyState.Down = true;
				chil3.GetComponent<EnemyBossB04> ().EnemyState.Down = true;
				chil4.GetComponent<EnemyBossB04> ().EnemyState.Down = true;
				chil5.GetComponent<EnemyBossB04> ().EnemyState.Down = true;
				MoveLeft = false;
				StartCoroutine ("WaitForUpBoss");
			}
		}


		if (bossRightUp) {
			if (!enableBoss) {
				enableBoss = true;
				chil1.GetComponent<EnemyBossB04> ().SetBoss (true);
				chil1.GetComponent<EnemyBossB04> ().SetStartPlayBoss (true);
			}
			// hit is not cleared here. It stays true until WaitForStartHitLeftToHitRight runs, and
			// bossRightUp being false keeps this branch from firing again in the meantime.
			if (hit) {
				bossHitLeft = false;
				bossLeft = false;
				bossRight = false;
				checkLeftHit = false;
				bossRightUp = false;
				bossHitRight = true;
				checkHitLeftHit = true;
				StartCoroutine("WaitForStartHitLeftToHitRight");
				return;


			} else if (CheckBossDown && !startPlay) {
				CheckBossDown = false;
				startPlay = true;
				
				StartCoroutine("WaitForBossHitLeftToLeft");
			}
		}
	}

	/// <summary>
	/// Skipped when a hit during the 0.2 s delay set checkHitLeftHit. Otherwise it returns the
	/// cycle to bossLeft and raises chil2 and chil4.
	/// </summary>
	IEnumerator WaitForBossHitLeftToLeft()
	{
		yield return new WaitForSeconds(0.2f);

		if(!checkHitLeftHit)
		{
			bossRight = false;
			checkNoHitBoss = false;
			bossRightUp = false;
			enableBossRight = false;
			checkLeftHit = false;
			bossLeft = true;
			bossHitLeft = false;
			bossHitRight = false;
			startPlay = false;
			enableBoss = false;
			if(!checkHitLeftHit)
			{
				chil2.GetComponent<EnemyBossB04> ().SetStartPlayNoBoss (true);
				chil4.GetComponent<EnemyBossB04> ().SetStartPlayNoBoss (true);
				chil2.GetComponent<EnemyBossB04> ().EnemyState.Up = true;
				chil4.GetComponent<EnemyBossB04> ().EnemyState.Up = true;
			}
		}

		checkHitLeftHit = false;
		startPlay = false;

	}

	IEnumerator WaitForStartHitLeftToHitRight()
	{
		yield return new WaitForSeconds(0.2f);
		bossHitLeft = false;
		bossHitRight = true;
		bossRight = false;
		bossLeft = false;
		enableBoss = false;
		checkMoveLeft = false;
		enableBossRight = false;
		checkNoHitBoss = false;
		checkMoveRight = false;
		bossRightUp = false;
		hit = false;
	}

	/// <summary>
	/// Mirror of CheckBossLeftHit. Its walk stops on a right-side collision, and chil5 is the
	/// exposed child. A hit moves the cycle to bossHitLeft, and no hit returns it to bossRight.
	/// </summary>
	private void CheckBossRightHit ()
	{
		if (bossDie || !bossHitRight)
			return;
		Debug.Log("BossRightHit");
		
		if (!checkLeftHit && CheckBossDown) {
			checkLeftHit = true;
			CheckBossDown = false;
			StartCoroutine ("WaitForAttackBossLeft");
		}
	
		
		if (MoveLeft && moveLeftHit) {
			if (!_controller.State.IsCollidingRight) {
				aiSimpleWalk.SetSpeedRun (speed);
			} else {
				moveLeftHit = false;
				aiSimpleWalk.SetSpeedRun (0);
				chil2.GetComponent<EnemyBossB04> ().EnemyState.Down = true;
				chil3.GetComponent<EnemyBossB04> ().EnemyState.Down = true;
				chil4.GetComponent<EnemyBossB04> ().EnemyState.Down = true;
				chil1.GetComponent<EnemyBossB04> ().EnemyState.Down = true;
				MoveLeft = false;
				StartCoroutine ("WaitForUpBoss");
			}
		}

		if (bossRightUp) {
			if (!enableBoss) {
				enableBoss = true;
				chil5.GetComponent<EnemyBossB04> ().SetBoss (true);
				chil5.GetComponent<EnemyBossB04> ().SetStartPlayBoss (true);

			}
			// bossHitRight stays true until the coroutine runs 0.2 s later, so this method keeps
			// running. bossRightUp being false blocks this branch from firing again.
			if (hit) {
				BossLeftHit = true;
				bossRight = false;
				bossLeft = false;
				checkHitRightHit = true;
				hitLeft = true;
				bossRightUp = false;
				startPlay = false;
				
				StartCoroutine("WaitForStartHitRightToHitLeft");
				return;
			} else if (CheckBossDown && !startPlay) {
				CheckBossDown = false;
				startPlay = true;
				StartCoroutine("WaitForStartHitRightToRight");
			}
		}
	}

	IEnumerator WaitForStartHitRightToHitLeft()
	{
		yield return new WaitForSeconds(0.2f);
		bossHitRight = false;
		bossLeft = false;
		bossRight = false;
			bossHitLeft = true;
			enableBoss = false;
		checkMoveLeft = false;
		enableBossRight = false;
		checkNoHitBoss = false;
		bossRightUp = false;
		checkMoveRight = false;
		checkLeftHit = false;
		hit = false;
	}

	/// <summary>
	/// Skipped when a hit set checkHitRightHit during the delay. Otherwise it clears both hit
	/// phases and returns the cycle to bossRight.
	/// </summary>
	IEnumerator WaitForStartHitRightToRight()
	{
		yield return new WaitForSeconds(0.2f);

		if(!checkHitRightHit)
		{
			UnityEngine.Debug.Log("WTFac");
			checkNoHitBoss = false;
			bossLeft = false;
			bossHitRight = false;
			bossHitLeft = false;
			startPlay = false;
			enableBoss = false;
			if(!checkHitRightHit)
			{
				bossRightUp = false;
				bossRight = true;
				bossHitRight = false;
				bossHitLeft = false;
				enableBossRight = false;
				
				chil2.GetComponent<EnemyBossB04> ().SetStartPlayNoBoss (true);
				chil4.GetComponent<EnemyBossB04> ().SetStartPlayNoBoss (true);
				chil2.GetComponent<EnemyBossB04> ().EnemyState.Up = true;
				chil4.GetComponent<EnemyBossB04> ().EnemyState.Up = true;
			}
		}
		checkHitRightHit = false;
		startPlay = false;
		
	}
	/// <summary>
	/// MoveLeft starts the first leg of whichever walk the active phase guards allow. The
	/// coroutines clear it when a leg ends.
	/// </summary>
	public void SetMoveLeft(bool x)
	{
		MoveLeft = x;
	}

	public void SetBossLeft(bool x)
	{
		enableBossLeft = x;
	}

	/// <summary>
	/// Opens the exposure block of the active side phase directly, the same flag the
	/// WaitForDownChil coroutines set.
	/// </summary>
	public void SetBossRight(bool x)
	{
		enableBossRight = x;
	}

	/// <summary>
	/// Read by the active phase method on the next frame, and cleared when that method or a
	/// coroutine consumes it.
	/// </summary>
	public void SetHit(bool x)
	{
		hit = x;
	}

	/// <summary>
	/// From the next Update on, this stops all phase methods and runs the once-only death sequence.
	/// </summary>
	public void SetBossDie(bool x)
	{
		bossDie = x;
	}

	public void CheckNoHitBoss(bool x)
	{
		checkNoHitBoss = x;
	}

	/// <summary>
	/// The count is stored and forwarded only to chil1 and chil5.
	/// </summary>
	public void SetDemJumpBoss(int x)
	{
		dem = x;
		chil1.GetComponent<EnemyBossB04> ().SetDem (dem);
		chil5.GetComponent<EnemyBossB04> ().SetDem (dem);
	}

}
