/*
 * Drives a hovering enemy that stays near its spawn height, lunges when the player comes within a
 * horizontal range, and dies when stomped. Update runs check every frame, which acts as a state
 * machine over the idle, attack, frozen and death flags. Coroutines reset those flags after fixed
 * delays. While frozen, the enemy is held in an ice cube that WaitForFrozen removes after six
 * seconds.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class EnemyE05 : MonoBehaviour
{
	public ControllerEnemy _controller;
	public Stompable2 stompable;
	bool die1,die2,frozen;
	public bool idle,attack;
	Transform player;
	bool checkRandom;
	Vector2 randomSpeed;
	public float rangerAttack;
	GameObject cloneIce;
	bool checkAttack;
	Vector3 startPos;
	public float speedIdle;
	public GameObject CubeIce;
	[Header("Choose Velocity")]
	public bool chooseVelocity;
	public Vector2 speed;
	[Header("Random Velocity")]
	public Vector2 MinSpeed;
	public Vector2 MaxSpeed;
	bool checkIce,checkAtt;
	public AudioClip EnemyStomp;
	Sequence myAnim0;

	void Start(){
		GameObject playerObject = GameObject.FindGameObjectWithTag("Player");
		if (playerObject == null)
		{
			Debug.LogError("Couldn't find an object with tag 'Player'");
			return;
		}
		player = playerObject.transform;
		startPos = transform.position;
		idle = true;
	}

	void Update(){			
		check();
	}

	/// <summary>
	/// Ensures points, the sound and the death timer fire only on the first frame stompable.hit is
	/// seen.
	/// </summary>
	bool check1 = true;
	public float HightDie;
	public Vector3 EndValueDie;
	void check(){
		if (stompable.hit && check1) {
			check1 = false;	
			StartCoroutine("WaitForDie");
			// The reward grows with the shared counter: with demEnemy at 0 this adds 200, and at 2
			// it adds 600.
			PersistentSingleton<GameManager>.Instance.AddPoints (200 + 200 * PersistentSingleton<GameManager>.Instance.demEnemy);
			PersistentSingleton<GameManager>.Instance.demEnemy ++;
			if (EnemyStomp != null)
			{
				PersistentSingleton<SoundsManager>.Instance.PlaySound(EnemyStomp, transform.position);
			}
		}

		if(stompable.hit){
			die2 = true;
		}

		// Once dying, all later branches are skipped until WaitForDie destroys the object.
		if (die1 || die2) {
			attack = false;
			idle = false;
			return;
		}

		if (transform.position.y < -10) {
			Destroy (gameObject);
		}

		if (frozen) {
			gameObject.layer = 10;
			_controller.CollisionsOn ();
			_controller.GetComponent<Rigidbody2D> ().gravityScale = 1;
			stompable.setTeen (false);
			attack = false;
			idle = false;
			// checkIce makes the ice cube and the thaw timer start once per freeze, not every
			// frame.
			if (!checkIce) {
				_controller.SetVerticalForce (0);
				Invoke ("Ice", 0);
				checkIce = true;
				StartCoroutine ("WaitForFrozen");
			}
		}

		if (idle && !frozen) {
			_controller.Gravity = 0;
			if (Mathf.Abs (transform.position.x - player.position.x) < rangerAttack && checkAtt == false) {
				checkAtt = true;
				idle = false;
				attack = true;
			}else if(Mathf.Abs(transform.position.y - startPos.y) > 0.5f){
				if(transform.position.y - startPos.y > 0.5f){
					GetComponent<Rigidbody2D> ().velocity = new Vector2 (-speedIdle * transform.localScale.x, -1);
				}else if(startPos.y - transform.position.y > 0.5f){
					GetComponent<Rigidbody2D> ().velocity = new Vector2 (-speedIdle * transform.localScale.x, 1);
				}
			}
		}

		if (attack) {
			// The lunge velocity is set once, then again each time WaitForAttack clears
			// checkAttack two seconds later.
			if (!checkAttack) {
				checkAttack = true;
				checkAtt = false;
				StartCoroutine ("WaitForAttack");
				if (chooseVelocity) {
					GetComponent<Rigidbody2D> ().velocity = new Vector2 (-speed.x * transform.localScale.x, speed.y);
				} else {
					// The random speed is rolled once and reused for every later lunge.
					if(!checkRandom){
						checkRandom = true;
						randomSpeed.x = Random.Range(MinSpeed.x,MaxSpeed.x);
						randomSpeed.y = Random.Range (MinSpeed.y,MaxSpeed.y);
					}
					GetComponent<Rigidbody2D> ().velocity = new Vector2 (randomSpeed.x * transform.localScale.x, randomSpeed.y);
				}
			}
			// The attack ends once the enemy is more than 1 unit below its spawn height.
			if (startPos.y - transform.position.y > 1) {
				attack = false;
				idle = true;
			}
		}
	}


	IEnumerator WaitForAttack(){
		yield return new WaitForSeconds (2);
		checkAttack = false;
	}

	IEnumerator WaitForFrozen(){
		yield return new WaitForSeconds(6);
		this.tag = "Enemy";
		gameObject.layer = 12;
		frozen = false;
		idle = true;
		DestroyObject (cloneIce);
		stompable.setTeen (true);
		checkIce = false;
		gameObject.transform.SetParent (null);
	}

	public void Ice(){
		Vector3 pos = transform.position;
		cloneIce = Instantiate (this.CubeIce, pos, Quaternion.identity) as GameObject;			
		// The cube is parented, so it stays 0.75 above the enemy.
		Vector3 newPos = new Vector3 (transform.position.x, transform.position.y + 0.75f, transform.position.z);
		cloneIce.transform.SetParent (transform);
		cloneIce.transform.position = newPos;
	}

	IEnumerator WaitForDie(){
		yield return new WaitForSeconds (2);
		Destroy (gameObject);
	}
}
