/*
 * Runs a boss enemy as a per-frame state machine built from the flags in an EnemyBossB04State, in
 * one of three modes picked by public setters: a no-boss rise and fall, a full boss cycle, and a
 * start-of-game intro. Update zeroes horizontal force and calls Check, which reads the flags,
 * applies vertical force through the ControllerEnemy and starts timed coroutines that switch the
 * flags to the next phase. Private check booleans latch so each coroutine starts once per phase,
 * and the coroutine or a later branch clears them. Stomp hits are counted in dem against soLan,
 * and progress and death are reported to a ControllerBossB04 on the parent transform.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyBossB04 : MonoBehaviour {
	/// <summary>
	/// Hits taken in the Idle phase while dem is below this count cost health; once dem reaches it,
	/// the next such hit kills the boss.
	/// </summary>
	public int soLan = 5;
	public ControllerEnemy _controller;
	public StomableBossB04 stompable;
	/// <summary>
	/// Shared flag set that Check and the coroutines read and rewrite to move between phases.
	/// </summary>
	public EnemyBossB04State EnemyState {get;protected set;}
	/// <summary>
	/// Base point for every height test; its y stays fixed, while its x is reset to the current x
	/// at the start of each rise.
	/// </summary>
	private Vector3 StartPos;
	private bool checkBossB04;
	/// <summary>
	/// Rise limit above StartPos.y in no-boss mode; HightBoss is the limit in boss and intro modes.
	/// </summary>
	public float HightNoBoss;
	public float HightBoss;
	/// <summary>
	/// Count of body segments spawned by UpBody, capped at 6; Seti lowers it.
	/// </summary>
	private int i;
	public GameObject BodyBoss;
	bool checkCoverIdle;
	public GameObject BodyBossIdle;

	[Header("No Boss")]
	bool startPlayNoBoss;
	public float timeCoverIdle;
	public float timeUp;
	public float timeDown;

	[Header("Boss")]
	bool startPlayBoss;
	public float timeCoverIdleBoss;
	public float timeUpBoss;
	public float timeDownBoss;
	public GameObject FireBoss;
	bool checkCoverUp;
	bool checkCoverIdle2;
	bool checkCoverDown;
	bool checkIdle;
	/// <summary>
	/// Hits counted so far; sent to the parent with SetDemJumpBoss and can be overwritten through
	/// SetDem.
	/// </summary>
	int dem;
	bool checkPosUp;
	bool checkUp;
	bool checkAttack;
	bool checkDown;
	bool checkSetMoveLeft;
	bool checkHealth;
	bool checkCoverUpHitBoss;
	bool checkCoverDownStart;
	bool checkPosUpStart;
	bool checkUpStart;
	bool checkStartGame;
	bool checkIdleStart;
	bool checkCoverUpStart;
	/// <summary>
	/// Marks a cover-up caused by a hit, so Check takes the hit cover-up branch instead of the
	/// normal one.
	/// </summary>
	bool checkCoverUpHit;
	/// <summary>
	/// Set by WaitForCoverUpHit so the descent that follows ends in the hit branch, which reports
	/// SetHit.
	/// </summary>
	bool checkDownHit;
	// Use this for initialization
	void Start () {
		EnemyState = new EnemyBossB04State ();
		// Initialize leaves Up true, so the boss starts with both Up and CoverIdle set.
		EnemyState.Initialize ();
		EnemyState.CoverIdle = true;
		// With gravity at zero, vertical motion comes only from the SetVerticalForce calls in
		// Check.
		_controller.Gravity = 0f;
		StartPos = transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		// Cancels any sideways force each frame; this component only ever moves the boss
		// vertically.
		_controller.SetHorizontalForce (0);
		Check ();
	}
	/// <summary>
	/// Spawns one BodyBoss child each time the rise passes another 0.73 units, up to 6; e.g. at 1.5
	/// above base with i = 1, 1.5 &gt;= 1.46, so a second segment spawns and i becomes 2.
	/// </summary>
	void UpBody(float Hight){
		if (transform.position.y - StartPos.y < Hight) {
			if (transform.position.y - StartPos.y >= 0.73f*(i+1) && i < 6) {
				Vector3 posInstan = new Vector3 (StartPos.x, StartPos.y - 0.4f, StartPos.z);
				GameObject clone = Instantiate (BodyBoss, posInstan, Quaternion.identity) as GameObject;
				clone.transform.SetParent (this.transform);
				// The clone is moved after parenting, so it ends up 0.1 above the base rather than
				// at the spawn point.
				clone.transform.position = new Vector3 (StartPos.x, StartPos.y + 0.1f, StartPos.z);
				i++;
			}
		}
	}
	/// <summary>
	/// Lowers the segment count so a later rise can spawn a replacement segment.
	/// </summary>
	public void Seti(){
		i--;
	}
	/// <summary>
	/// Pushes down at speed 2 while above the base y and stops once at or below it.
	/// </summary>
	void NoBossDown(){
		if (transform.position.y - StartPos.y > 0) {
			_controller.SetVerticalForce (-2f);
		} else {
			_controller.SetVerticalForce (0);
		}
	}
	void Check(){
		// A dead boss is frozen in place; no branch runs.
		if (EnemyState.Die) {
			return;
		}
		if (checkBossB04 == false && startPlayNoBoss == true) {
			stompable.setTeen (false);
			// Resting at the bottom: stop moving and allow the next move-left signal.
			if (EnemyState.CoverIdle == true && EnemyState.Up == false) {
				EnemyState.Up = false;
				EnemyState.Down = false;
				_controller.SetVerticalForce (0);
				checkSetMoveLeft = false;
			}
			if (EnemyState.Up == true && checkSetMoveLeft == false) {
				EnemyState.CoverIdle = false;
				BodyBossIdle.SetActive (true);
				if (transform.position.y - StartPos.y < HightNoBoss) {
					_controller.SetVerticalForce (2f);
					EnemyState.CoverIdle = false;
					if (checkPosUp == false) {
						checkPosUp = true;
						// checkPosUp makes this happen once per rise, so new segments line up
						// under the boss's current x.
						StartPos = new Vector3 (transform.position.x, StartPos.y, StartPos.z);
					}
					UpBody (HightNoBoss);
				} else {
					_controller.SetVerticalForce (0);
					transform.parent.GetComponent<ControllerBossB04> ().SetMoveLeft (true);
					EnemyState.Up = false;
					checkSetMoveLeft = true;
					checkPosUp = false;
				}
			}
			if (EnemyState.Down == true) {
				EnemyState.Up = false;
				EnemyState.CoverIdle = false;
				BodyBossIdle.SetActive (false);
				if (transform.position.y - StartPos.y > 0) {
					_controller.SetVerticalForce (-2f);
					EnemyState.CoverIdle = false;
				} else {
					_controller.SetVerticalForce (0);
					EnemyState.CoverIdle = true;
					EnemyState.Down = false;
					// Clearing startPlayNoBoss ends the cycle until SetStartPlayNoBoss(true) is
					// called again.
					startPlayNoBoss = false;
					checkSetMoveLeft = false;
				}
			}
			
		} else if (startPlayBoss == true && checkBossB04 == true) {
			if (EnemyState.CoverIdle == true && checkCoverIdle == false) {
				stompable.setTeen (false);
				EnemyState.Up = false;
				EnemyState.Down = false;
				EnemyState.CoverUp = false;
				EnemyState.CoverDown = false;
				checkCoverIdle = true;
				StartCoroutine ("WaitForCoverIdleBoss");
			}
			if (EnemyState.Up == true) {
				BodyBossIdle.SetActive (true);
				stompable.setTeen (false);
				EnemyState.Down = false;
				if (transform.position.y - StartPos.y < HightBoss) {
					if (checkPosUp == false) {
						checkPosUp = true;
						StartPos = new Vector3 (transform.position.x, StartPos.y, StartPos.z);
					}
					_controller.SetVerticalForce (2f);
					UpBody (HightBoss);
				} else {
					_controller.SetVerticalForce (0);
					// checkUp latches so WaitForUpBoss starts once; it then switches to CoverDown
					// after timeUpBoss seconds.
					if (checkUp == false) {
						checkPosUp = false;
						checkUp = true;
						StartCoroutine ("WaitForUpBoss");
					}
				}
			}
			if (EnemyState.CoverDown == true && checkCoverDown == false) {
				stompable.setTeen (false);
				checkCoverDown = true;
				StartCoroutine ("WaitForCoverDown");
			}
			if (EnemyState.Idle == true) {
				EnemyState.Down = false;
				if (stompable.hit == false) {
					// Without a hit, WaitForIdle moves to Attack after 1 s.
					if (checkIdle == false) {
						checkIdle = true;
						StartCoroutine ("WaitForIdle");
					}
				} else {
					// E.g. with soLan 5 and dem 4, this hit raises dem to 5; a later Idle hit then
					// finds dem equal to soLan and takes the death branch.
					if (dem < soLan) {
						EnemyState.CoverUp = true;
						EnemyState.Idle = false;
						EnemyState.Attack = false;
						// hit can stay true for several frames, so checkHealth, cleared by
						// WaitForHealth after 0.5 s, stops one stomp from being counted many
						// times.
						if (checkHealth == false) {
							checkHealth = true;
							UIManager.Instance.SetHealth (1);
							StartCoroutine ("WaitForHealth");
							dem++;
							transform.parent.GetComponent<ControllerBossB04> ().SetDemJumpBoss (dem);
						}
						checkCoverUpHit = true;
					} else {
						EnemyState.Attack = false;
						EnemyState.Idle = false;
						EnemyState.Die = true;
						transform.parent.GetComponent<ControllerBossB04> ().SetBossDie (true);
						UIManager.Instance.SetActiveUIHeart (false);
					}
				}
				
			}
			// Fire is invoked 0.4 s into the attack; WaitForAttack ends the attack after 0.95 s.
			if (EnemyState.Attack == true && EnemyState.CoverIdle == false) {
				EnemyState.Down = false;
				if (stompable.hit == false) {
					if (checkAttack == false) {
						checkAttack = true;
						StartCoroutine ("WaitForAttack");
						Invoke ("Fire", 0.4f);
					}
				} else {
					EnemyState.Attack = false;
					EnemyState.CoverUp = true;
					checkCoverUpHit = true;
				}
			}
			if (EnemyState.CoverUp == true && checkCoverUpHit == false) {
				stompable.setTeen (false);
				EnemyState.Attack = false;
				EnemyState.CoverIdle = false;
				EnemyState.Down = false;
				if (checkCoverUp == false) {
					checkCoverUp = true;
					StartCoroutine ("WaitForCoverUp");
				}
			}
			if (EnemyState.Down == true && checkDownHit == false) {
				stompable.setTeen (false);
				EnemyState.Attack = false;
				EnemyState.Up = false;
				BodyBossIdle.SetActive (false);
				EnemyState.CoverIdle = false;
				// Falls until grounded, then clears the mode and tells the parent the boss came
				// down without a hit.
				if (_controller.State.IsGrounded == false) {
					_controller.SetVerticalForce (-2f);
				} else {
					_controller.SetVerticalForce (0);
					startPlayBoss = false;
					checkBossB04 = false;
					EnemyState.CoverIdle = true;
					EnemyState.Down = false;
					checkIdle = false;
					checkAttack = false;
					transform.parent.GetComponent<ControllerBossB04> ().CheckNoHitBoss (true);
					transform.parent.GetComponent<ControllerBossB04> ().SetCheckBossDown (true);
					// Returning skips the remaining branches this frame, now that the mode flags
					// are cleared.
					return;
				}
			}
			if (EnemyState.CoverUp == true && checkCoverUpHit == true) {
				stompable.setTeen (false);
				// checkCoverUpHitBoss latches until WaitForCoverUpHit finishes 0.65 s later and
				// starts the hit descent.
				if (checkCoverUpHitBoss == false) {
					checkCoverUpHit = false;
					EnemyState.Attack = false;
					checkCoverUpHitBoss = true;
					EnemyState.Up = false;
					EnemyState.Down = false;
					StartCoroutine ("WaitForCoverUpHit");
				}
			}
			if (EnemyState.Down == true && checkDownHit == true) {
				stompable.setTeen (false);
				EnemyState.Up = false;
				EnemyState.Attack = false;
				EnemyState.CoverIdle = false;
				BodyBossIdle.SetActive (false);
				if (_controller.State.IsGrounded == false) {
					_controller.SetVerticalForce (-2f);
				} else {
					_controller.SetVerticalForce (0);
					checkBossB04 = false;
					checkDownHit = false;
					EnemyState.Down = false;
					startPlayBoss = false;
					checkIdle = false;
					checkAttack = false;
					transform.parent.GetComponent<ControllerBossB04> ().SetHit (true);
					transform.parent.GetComponent<ControllerBossB04> ().SetCheckBossDown (true);
				}
			}
		}else if(checkBossB04 == true && checkStartGame == true){
			if (EnemyState.Up == true) {
				BodyBossIdle.SetActive (true);
				stompable.setTeen (false);
					
				if (transform.position.y - StartPos.y < HightBoss) {
					if (checkPosUpStart == false) {
						checkPosUpStart = true;
						StartPos = new Vector3 (transform.position.x, StartPos.y, StartPos.z);
					}
					_controller.SetVerticalForce (3f);
					UpBody (HightBoss);
				} else {
					_controller.SetVerticalForce (0);
					// checkUpStart latches so the switch to CoverDown happens once.
					if (checkUpStart == false) {
						checkPosUp = false;
						checkUpStart = true;
						EnemyState.Up = false;
						EnemyState.CoverDown = true;
					}
				}
			}
			// The Up branch runs before this one, so the rise starts on the frame after CoverIdle
			// is swapped for Up.
			if (EnemyState.CoverIdle == true ) {
				EnemyState.CoverIdle = false;
				EnemyState.Up = true;
			}
			if (EnemyState.CoverDown == true && checkCoverDownStart == false) {
				stompable.setTeen (false);
				checkCoverDownStart = true;
				EnemyState.Down = false;
				StartCoroutine ("WaitForCoverDownStart");
			}
			if(EnemyState.Idle == true){
				EnemyState.Down = false;
				if (checkIdleStart == false) {
					checkIdleStart = true;
					StartCoroutine ("WaitForIdleStart");
				}
			}
			if (EnemyState.CoverUp == true) {
				EnemyState.Down = false;
				EnemyState.CoverIdle = false;
				EnemyState.Idle = false;
				if (checkCoverUpStart == false) {
					checkCoverUpStart = true;
					StartCoroutine ("WaitForCoverUpStart");
				}
			}
			if (EnemyState.Down == true) {
				EnemyState.Up = false;
				EnemyState.Attack = false;
				EnemyState.Idle = false;
				EnemyState.CoverUp = false;
				EnemyState.CoverDown = false;
				EnemyState.CoverIdle = false;
				stompable.setTeen (false);
				EnemyState.CoverIdle = false;
				BodyBossIdle.SetActive (false);
				if (_controller.State.IsGrounded == false) {
					_controller.SetVerticalForce (-4f);
				} else {
					_controller.SetVerticalForce (0);
					EnemyState.Down = false;
					checkStartGame = false;
					EnemyState.CoverIdle = true;
					checkBossB04 = false;
				}
			}
		}
	}
	/// <summary>
	/// Intro ending: after 0.65 s the cover-up gives way to the descent.
	/// </summary>
	IEnumerator WaitForCoverUpStart(){
		
		yield return new WaitForSeconds (0.65f);
		EnemyState.CoverUp = false;
		EnemyState.Down = true;

	}
	IEnumerator WaitForIdleStart(){

		yield return new WaitForSeconds (0.55f);
		EnemyState.Idle = false;
		EnemyState.CoverUp = true;

	}
	/// <summary>
	/// Intro: 0.35 s after covering down the boss goes idle; WaitForIdleStart then moves it to
	/// CoverUp after 0.55 s.
	/// </summary>
	IEnumerator WaitForCoverDownStart(){
		yield return new WaitForSeconds (0.35f);
		EnemyState.Idle = true;
		EnemyState.Down = false;
		EnemyState.CoverIdle = false;
		EnemyState.CoverDown = false;

	}

	IEnumerator WaitForHealth(){
		yield return new WaitForSeconds (0.5f);
		checkHealth = false;
	}
	IEnumerator WaitForCoverUpHit(){
		yield return new WaitForSeconds (0.65f);
		EnemyState.CoverUp = false;
		EnemyState.Down = true;
		checkDownHit = true;
		checkCoverUpHitBoss = false;
	}
	IEnumerator WaitForCoverUp(){
		yield return new WaitForSeconds (0.65f);
		EnemyState.CoverUp = false;
		EnemyState.Down = true;
		checkCoverUp = false;
	}
	/// <summary>
	/// After 0.95 s the attack moves on to CoverUp unless a hit has already diverted it;
	/// checkAttack is cleared so the next Attack phase can fire again.
	/// </summary>
	IEnumerator WaitForAttack(){
		yield return new WaitForSeconds (0.95f);
		if (stompable.hit == false) {
			EnemyState.Attack = false;
			EnemyState.CoverUp = true;
		}
		checkAttack = false;
	}
	/// <summary>
	/// If a hit arrived during the wait, the state is left alone and Check's hit branch handles it.
	/// </summary>
	IEnumerator WaitForIdle(){
		yield return new WaitForSeconds (1f);
		if (stompable.hit == false) {
			EnemyState.Idle = false;
			EnemyState.Attack = true;
			checkIdle = false;
		} 
		checkIdle = false;
	}
	/// <summary>
	/// After 0.35 s the boss turns idle and calls setTeen(true), the only place in this class where
	/// it is passed true.
	/// </summary>
	IEnumerator WaitForCoverDown(){
		yield return new WaitForSeconds (0.35f);
		EnemyState.CoverDown = false;
		stompable.setTeen (true);
		EnemyState.Idle = true;

		checkCoverDown = false;
	}
	IEnumerator WaitForUpBoss(){
		yield return new WaitForSeconds (timeUpBoss);
		EnemyState.CoverDown = true;
		EnemyState.Up = false;
		checkUp = false;
	}
	IEnumerator WaitForCoverIdleBoss(){
		yield return new WaitForSeconds (timeCoverIdleBoss);
		EnemyState.CoverIdle = false;
		EnemyState.Up = true;
		checkCoverIdle = false;
	}
	/// <summary>
	/// After timeUp seconds, turns a rise into a descent.
	/// </summary>
	IEnumerator WaitForUp(){
		yield return new WaitForSeconds (timeUp);
		EnemyState.Up = false;
		EnemyState.Down = true;
		checkUp = false;
	}
	/// <summary>
	/// Spawns FireBoss 1.55 above the boss, facing the sign of localScale.x, and gives the clone
	/// three fixed speed vectors.
	/// </summary>
	public void Fire(){
		Vector2 posInstan = new Vector2(transform.position.x , transform.position.y+1.55f);

		FireBoss.GetComponent<FireE10> ().SetDirection (transform.localScale.x);
	
		GameObject clone = Instantiate (FireBoss, posInstan, Quaternion.identity) as GameObject;
		clone.GetComponent<FireE10> ().SetDirection (transform.localScale.x);
		clone.GetComponent<FireE10> ().speed1 = new Vector2 (-8.4f, 7f);
		clone.GetComponent<FireE10> ().speed2 = new Vector2 (-6f, 6f);
		clone.GetComponent<FireE10> ().speed3 = new Vector2 (-4f, 3f);

	}
	public void SetTimeCoverIdleNoBoss(float i){
		timeCoverIdle = i;
	}
	public void SetTimeUpNoBoss(float i){
		timeUp = i;
	}
	public void SetTimeDownNoBoss(float i){
		timeDown = i;
	}
	/// <summary>
	/// Check picks its branch from checkBossB04 combined with startPlayNoBoss, startPlayBoss or
	/// checkStartGame; Check itself clears these when a cycle lands.
	/// </summary>
	public void SetStartPlayNoBoss(bool x){
		startPlayNoBoss = x;
	}
	public void SetStartPlayBoss(bool x){
		startPlayBoss = x;
	}
	public void SetBoss(bool x){
		checkBossB04 = x;
	}
	public void SetCheckStartGame(bool x){
		checkStartGame = x;
	}
	public void SetDem(int x){
		dem = x;
	}
}
