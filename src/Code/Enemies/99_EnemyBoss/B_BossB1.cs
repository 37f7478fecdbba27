/*
 * Drives a boss through a timed cycle kept in an EnemyBossB01State: it rests at its start height,
 * attacks with a fireball and covers up, then either returns to rest or rises to Hight while
 * spawning body segments, waits and sinks back. Update calls Check every frame, and Check reacts
 * to flag combinations by setting guard booleans and starting coroutines. Each coroutine flips the
 * flags that trigger the next step after its delay. Stomps and "Boom" triggers count hits in dem,
 * and once dem exceeds soLan the boss runs a one-time death sequence and is destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyBossB01 : MonoBehaviour {

   
	public EnemyBossB01State EnemyState { get; protected set; }

	public ControllerEnemy _controller;

	Transform player;

	public StompableB01 stompable;

	bool checkIce;

	GameObject cloneIce;

	public GameObject CubeIce;

	public  bool checkAttack;

	bool checkAtt = false;
	public int dem;

    public GameObject FireBoss;
    public int soLan;
    public float speed;
    public float Hight;
	public Vector3 StartPos;
	public bool up;
	public bool down;
	bool checkBoom;

	/// <summary>
	/// The flags are set after Initialize, so the boss starts with Idle, Down1 and Up all true;
	/// Check's Idle+Down1 branch clears Up first in the same call, so the top-of-rise branch does
	/// not also fire. With gravity at zero, height changes only through SetVerticalForce.
	/// </summary>
	private void Start () {
        Body1 = new GameObject[6];
		EnemyState = new EnemyBossB01State ();
		EnemyState.Initialize ();
		StartPos = transform.position;
		EnemyState.Idle = true;
		EnemyState.Down1 = true;
		_controller.Gravity = 0f;
        destroyBodyBoss.SetActive(false);
        bodyBoss01.SetActive(false);
	}

	bool checkCoverUp;
	bool checkCoverIdle;
	bool checkCoverDown;
	bool checkIdleDown1;
	bool checkIdleDown2;
	bool checkIdleUp;
	bool checkGoUp;
	bool checkGoDown;
	bool damage;

	public bool attack;
	public bool coverDown;
	public bool coverUp;
    public bool idle;
    public bool coverIdle;

	public bool EnemyUp;
	public bool EnemyDown1;
	public bool EnemyDown2;
	bool checkRandom;
	int bien;
    public float TimeFire= 7f;
    /// <summary>
    /// Check runs before the flags are copied into the public fields, so those fields show the
    /// state after this frame's changes.
    /// </summary>
    private void Update () {

		Check ();
		attack = EnemyState.Attack;
		idle = EnemyState.Idle;
		coverUp = EnemyState.CoverUp;
		coverIdle = EnemyState.CoverIdle;
		coverDown = EnemyState.CoverDown;

		EnemyUp = EnemyState.Up;
		EnemyDown1 = EnemyState.Down1;
		EnemyDown2 = EnemyState.Down2;

		// This parses as (stomped and not in any cover state) or checkBoom, so a Boom forces
		// CoverUp even mid-cover; checkBoom is cleared here after Check has already counted it
		// this frame.
		if (stompable.hit && !EnemyState.CoverUp && !EnemyState.CoverDown && !EnemyState.CoverIdle || checkBoom) {
			EnemyState.CoverUp = true;
			EnemyState.Idle = false;
			checkBoom = false;
		}

		// The test is dem > soLan: with soLan 3, the fourth counted hit kills the boss. The flags
		// are cleared every frame while dead, but checkBossDie makes the rewards, spawns and
		// scheduling happen once.
		if (dem > soLan) {
			EnemyState.Die = true;
			UIManager.Instance.SetActiveUIHeart(false);
			EnemyState.Attack = false;
			EnemyState.Idle = false;
			EnemyState.CoverDown = false;
			EnemyState.CoverUp = false;
			EnemyState.CoverIdle = false;
			_controller.SetVerticalForce (0);
			if (!checkBossDie) {
				checkBossDie = true;
				UIManager.Instance.SetEndLevel(true);
				Instantiate (spawmSnakeDie, this.transform.position, Quaternion.identity);
				Instantiate (EffectSnakeDie, this.transform.position, Quaternion.identity);
				GameManager.Instance.Player.SetNeverDie(true);
				// The 3 s Invoke fires before the 4 s Destroy, because an Invoke still pending on
				// a destroyed object never runs.
				Invoke ("DelayStateClear", 3);

				if (this.gameObject != null) {
					Destroy (this.gameObject, 4f);
				}
                PlayerPrefs.SetInt("Boss", 1);


            }


		}

	}
	/// <summary>
	/// Runs 3 s after death: it freezes the player by clearing the move, jump and shoot flags and
	/// the horizontal force, then shows the stage-clear UI.
	/// </summary>
	void DelayStateClear(){
		GameManager.Instance.Player.BehaviorState.CanJump = false;
		GameManager.Instance.Player.BehaviorState.CanShoot = false;
		GameManager.Instance.Player.BehaviorState.CanMoveFreely = false;
		GameManager.Instance.Player.BehaviorState.Stop = false;
		GameManager.Instance.Player.BehaviorState.Running = false;
		GameManager.Instance.Player.BehaviorState.RunFast = false;
		GameManager.Instance.Player.JumpEnabled = false;
		GameManager.Instance.Player._controller.SetHorizontalForce(0);
		UIManager.Instance.SetActiveStageClear(true);
    }

    /// <summary>
    /// Reopens the hit gate 0.5 s after a counted hit, so a stomp that stays registered across
    /// frames counts only once per half second.
    /// </summary>
    IEnumerator WaitForHeath()
	{
          
        yield return new WaitForSeconds(0.5f);
        check = true;


    }

    bool check = true;
    /// <summary>
    /// Hit counting comes before the Die return, so hits still add points after Die is set. The
    /// remaining branches are tested in order, and a flag set by one branch can fire a later branch
    /// in the same call.
    /// </summary>
    void Check () {
		if (stompable.hit || checkBoom) {
			if (check == true) {
				check = false;
				StartCoroutine ("WaitForHeath");
				// Points grow with demEnemy: at 0 this adds 200, then 400 on the next hit, because
				// demEnemy is incremented afterwards.
				GameManager.Instance.AddPoints (200 + 200 * PersistentSingleton<GameManager>.Instance.demEnemy);
                GameManager.Instance.demEnemy++;

                dem++;
				UIManager.Instance.SetHealth(1f);
				if (EnemyStomp != null) {
					SoundsManager.Instance.PlaySound (EnemyStomp, transform.position);
				}
			}
		}
		if (EnemyState.Die == true) {
			return;
		}

		// Resting at the bottom: WaitForIdleDown1 switches to Attack after 2.4 s, and
		// checkIdleDown1 keeps it from being restarted until then. A stomp this frame skips the
		// rest of Check.
		if (EnemyState.Idle == true && EnemyState.Down1 == true && checkIdleDown1 == false) {
			if(stompable.hit == true){
				return;
			}
			checkIdleDown1 = true;
			EnemyState.Attack = false;
			EnemyState.CoverDown = false;
			EnemyState.CoverIdle = false;
			EnemyState.CoverUp = false;
			EnemyState.Up = false;
			checkIce = false;
			down = false;
			checkAttack = false;
			StartCoroutine ("WaitForIdleDown1");
		}

		// checkAtt blocks re-entry until WaitForAttack moves to CoverUp after 0.95 s, while
		// checkAttack stays set until the next Idle+Down1 pass. Fire runs 0.4 s in, inside the
		// attack window.
		if (EnemyState.Attack == true && checkAttack == false && checkAtt==false) {
			if(stompable.hit == true){
				return;
			}
			checkAttack = true;
			down = false;
			EnemyState.Idle = false;
			EnemyState.CoverUp = false;
			EnemyState.CoverDown = false;
			EnemyState.CoverIdle = false;
			StartCoroutine ("WaitForAttack");
			checkAtt = true;
            Invoke("Fire", 0.4f);
		}

		// Sinks toward StartPos with a force of -2. A stomp during the descent sets damage, so the
		// next CoverDown returns to Down1 rather than Down2. Reaching or passing StartPos stops
		// the motion and hides both body objects.
		if (down == true) {
			up = false;
			if (stompable.hit == true) {
				damage = true;
			}
			if (transform.position.y - StartPos.y > 0) {
				_controller.SetVerticalForce (-2f);
                destroyBodyBoss.SetActive(true);
            } else {
				_controller.SetVerticalForce (0);
				EnemyState.Down1 = true;
				down = false;
                bodyBoss01.SetActive(false);
                destroyBodyBoss.SetActive(false);

            }
		}

		// At the bottom after an undamaged cover: if not stomped, it waits 2 s and then rises; if
		// stomped with dem below soLan, it covers up again; otherwise it marks Die.
		if (EnemyState.Idle == true && EnemyState.Down2 == true) {
			if (stompable.hit == false) {
				EnemyState.Down1 = false;
				EnemyState.Attack = false;
				EnemyState.CoverDown = false;
				EnemyState.CoverIdle = false;
				EnemyState.CoverUp = false;
				EnemyState.Up = false;
				checkIce = false;
				down = false;

				if (checkIdleDown2 == false) {
					checkIdleDown2 = true;
					StartCoroutine ("WaitForIdleGoUp");
				}
			} else if (dem < soLan) {
				EnemyState.Idle = false;
				EnemyState.CoverUp = true;
			} else if (dem >= soLan) {
				EnemyState.Idle = false;
				EnemyState.Die = true;
			}
		}

		// Rises with a force of 2 until the offset from StartPos reaches Hight. bien is rolled
		// once per rise; Random.Range with int bounds excludes the maximum, so bien is 1 or 2.
		if (up == true) {
			if (transform.position.y - StartPos.y < Hight) {
                bodyBoss01.SetActive(true);
                _controller.SetVerticalForce (2f);

				if (checkRandom == false) {
					bien = Random.Range (1, 3);
					checkRandom = true;
				}
                
                UpBody ();
            } else {
				
				_controller.SetVerticalForce (0);
				EnemyState.Up = true;
				up = false;
			}
		}

		// At the top, WaitForGoDown holds for 6 s and then starts the descent. checkRandom is
		// reset so the next rise rolls a new bien.
		if (EnemyState.Idle == true && EnemyState.Up == true && checkIdleUp == false) {
			EnemyState.Attack = false;
			EnemyState.Down1 = false;
			EnemyState.Down2 = false;
			checkIdleUp = true;
			checkRandom = false;
			EnemyState.CoverUp = false;
			EnemyState.CoverDown = false;
			EnemyState.CoverIdle = false;
			down = false;

			StartCoroutine ("WaitForGoDown");
		}

		// setTeen(false) is applied every frame while covering up; either WaitForCoverDown
		// coroutine sets it back to true.
		if (EnemyState.CoverUp == true) {
			EnemyState.Idle = false;
			EnemyState.Attack = false;
			stompable.setTeen (false);
			if (checkCoverUp == false) {
				checkCoverUp = true;
				StartCoroutine ("WaitForCoverUp");
			}
		}

		// A Boom still pending at this point shortens the covered wait from 4 s to 0.6 s.
		if (EnemyState.CoverIdle == true && checkCoverIdle == false) {
			EnemyState.Attack = false;
			EnemyState.Idle = false;
			checkCoverIdle = true;
			if (checkBoom == false) {
				StartCoroutine ("WaitForCoverIdle");
			} else {
				StartCoroutine ("WaitForCoverIdleBoom");
			}
		}

		// damage decides where the cover ends: true goes to Down1 and the attack loop, false goes
		// to Down2 and the rise. checkIdleDown2 is cleared so the Down2 branch can schedule a rise
		// again.
		if (EnemyState.CoverDown == true && checkCoverDown == false) {
			EnemyState.Attack = false;
			EnemyState.Idle = false;
			checkIdleDown2 = false;
			if (damage == false) {
				StartCoroutine ("WaitForCoverDown2");
			} else {
				StartCoroutine ("WaitForCoverDown1");
			}
		}
	}

	IEnumerator WaitForGoDown () {
		yield return new WaitForSeconds (6f);
		EnemyState.Idle = true;
		EnemyState.Up = false;
		down = true;
		checkIdleUp = false;

	}

	IEnumerator WaitForIdleGoUp () {
		yield return new WaitForSeconds (2f);
		EnemyState.Idle = true;
		EnemyState.Down2 = false;
		EnemyState.Down1 = false;
		checkIdleDown2 = false;
		up = true;
	}

	IEnumerator WaitForCoverIdleBoom () {
		yield return new WaitForSeconds (.6f);
		EnemyState.CoverIdle = false;
		EnemyState.CoverDown = true;
		checkCoverDown = false;
	}

	/// <summary>
	/// Besides starting the attack, this clears checkCoverDown and every cover flag, so the attack
	/// branch begins from a clean state.
	/// </summary>
	IEnumerator WaitForIdleDown1 () {
		yield return new WaitForSeconds (2.4f);
		EnemyState.Idle = false;
		EnemyState.Attack = true;
		checkIdleDown1 = false;
		EnemyState.Down1 = false;
		checkCoverDown = false;
		EnemyState.CoverUp = false;
		EnemyState.CoverIdle = false;
		EnemyState.CoverDown = false;

	}

	IEnumerator WaitForCoverDown1 () {
		yield return new WaitForSeconds (.65f);
		EnemyState.CoverDown = false;
		damage = false;
		stompable.setTeen (true);
		EnemyState.Idle = true;
		EnemyState.Down1 = true;

	}

	IEnumerator WaitForCoverDown2 () {
		yield return new WaitForSeconds (.65f);
		EnemyState.CoverDown = false;

		stompable.setTeen (true);
		EnemyState.Idle = true;
		EnemyState.Down2 = true;
	}

	IEnumerator WaitForCoverUp () {
		yield return new WaitForSeconds (.75f);
		checkCoverUp = false;
		EnemyState.CoverUp = false;
		EnemyState.CoverIdle = true;
		checkCoverIdle = false;

	}

	IEnumerator WaitForAttack () {
		yield return new WaitForSeconds (.95f);
		EnemyState.Attack = false;
		EnemyState.CoverUp = true;
		checkAtt = false;
	}

	IEnumerator WaitForCoverIdle () {
		yield return new WaitForSeconds (4f);
		EnemyState.CoverIdle = false;
		EnemyState.CoverDown = true;

	}
    public GameObject bodyBoss01;
    public GameObject destroyBodyBoss;

    public GameObject spawmSnakeDie;
    public GameObject EffectSnakeDie;
	public AudioClip EnemyStomp;
	bool checkBossDie;
    GameObject gameObj;
    /// <summary>
    /// Spawns FireBoss 1.55 units above the boss and sets its direction to 1 through FireE10.
    /// </summary>
    public void Fire() {
        Vector2 fire = new Vector2(transform.position.x, transform.position.y+1.55f);
        GameObject gameObj = Instantiate(FireBoss, (Vector3)fire, Quaternion.identity) as GameObject;
        gameObj.GetComponent<FireE10>().SetDirection(1f);
    }
    public GameObject[] Body;
    /// <summary>
    /// Holds the segments spawned during a rise, indexed by i; Start sizes it to 6, which matches
    /// the i &lt; 6 guard in UpBody.
    /// </summary>
    GameObject[] Body1;
    GameObject BodyBoss;
    BodyBossB01 body;
    /// <summary>
    /// Counts spawned segments; UpBody only increments it, and Seti is the only method that lowers
    /// it.
    /// </summary>
    int i;
    /// <summary>
    /// A Boom collider sets checkBoom, which the next Update counts as a hit and turns into
    /// CoverUp.
    /// </summary>
    public void OnTriggerEnter2D(Collider2D collider2D)
    {
        if (collider2D.tag == "Boom")
        {
            checkBoom = true;
        }
    }
    /// <summary>
    /// Spawns at most one segment per call, once the rise reaches 0.75 × (i+1): 0.75 for the first,
    /// 1.5 for the second, up to 4.5 for the sixth, so a Hight below 4.5 yields fewer. Indices
    /// bien-1 and bien+2 get the attacking prefab Body[0] (0 and 3 when bien is 1, 1 and 4 when
    /// bien is 2); the rest get Body[1]. Each segment is parented to the boss and placed 0.76 below
    /// StartPos, so it rides up with it.
    /// </summary>
    void UpBody()
    {
        if (transform.position.y - StartPos.y < Hight)
        {
            if ((transform.position.y - StartPos.y) >= 0.75f * (i + 1) && i < 6)
            {
                Vector3 pos = new Vector3(StartPos.x, StartPos.y - (float)0.4, StartPos.z);
                if (i == bien - 1 || i == bien + 2)
                {
                    Body1[i] = Instantiate(Body[0], pos, Quaternion.identity) as GameObject;
                    Body1[i].transform.SetParent(transform); // MOVE VỚI ENEMY
                    Body1[i].transform.position = new Vector3(StartPos.x, StartPos.y - (float)0.76, StartPos.z);
                    body = Body1[i].GetComponent<BodyBossB01>();


                    if (body != null && i == bien - 1)
                    {
                        StartCoroutine("WaitForBodyAttack1");
                    }
                    if (body != null && i == bien + 2)
                    {
                        StartCoroutine("WaitForBodyAttack2");
                    }

                 }
                else
                {

                    Body1[i] = Instantiate(Body[1], pos, Quaternion.identity) as GameObject;
                    Body1[i].transform.SetParent(transform); // MOVE VỚI ENEMY
                    Body1[i].transform.position = new Vector3(StartPos.x, StartPos.y - (float)0.76, StartPos.z);


                }



                i++;
            }
        }

    }
    public void Seti()
    {
        i--;
    }


    /// <summary>
    /// Arms the segment at bien-1 after TimeFire, which is 7 s by default.
    /// </summary>
    IEnumerator WaitForBodyAttack1()
    {
        yield return new WaitForSeconds(TimeFire);
        Body1[bien - 1].GetComponent<BodyBossB01>().setAttack(true);

    }

    /// <summary>
    /// Arms the segment at bien+2 three seconds sooner than the other one, which is 4 s with the
    /// default TimeFire.
    /// </summary>
    IEnumerator WaitForBodyAttack2()
    {
        yield return new WaitForSeconds(TimeFire-3);
        Body1[bien + 2].GetComponent<BodyBossB01>().setAttack(true);

    }
}
