/*
 * Loops a body part between Idle and Attack. It starts in idle2, playing Idle, until
 * setAttack(true). Each attack plays Attack and spawns one FireBody at the part's position. After
 * 0.75 s it switches to idle1, and after 2.8 s more it attacks again, so once started it repeats
 * roughly every 3.55 s. A Test trigger calls Seti on the parent EnemyBossB01 and destroys the
 * part.
 */
using UnityEngine;
using System.Collections;

public class BodyBossB01 : MonoBehaviour {
	public AISimpleWalk aiSimpleWalk;
	public ControllerEnemy _controller;
	private bool attack;
	private bool idle1;
	private bool idle2;
	public GameObject FireBody;
	private Transform boss;
	private bool checkAttack;
	private float tg;
	private bool checkIdle;
	void Start () {
		idle2=true;

	}
	
	// Update is called once per frame
	void Update () {
		// Attack runs after Idle2, so on the first attack frame the Attack clip replaces Idle.
		Idle2();
		Attack();
		Idle1();
	}
	void Attack(){
		if(attack){
			idle2=false;
			idle1=false;
			GetComponentInChildren<tk2dSpriteAnimator>().Play("Attack");
			// checkAttack limits each cycle to one FireBody, and clearing checkIdle lets the next
			// idle phase start its timer.
			if(!checkAttack){
				checkAttack=true;
				checkIdle=false;
				Vector3 newVector3=new Vector3(transform.position.x,transform.position.y,transform.position.z);
				Instantiate(FireBody,newVector3,Quaternion.identity);
				StartCoroutine("WaitForAttack");
			}
		}
	}
	
	IEnumerator WaitForAttack(){
		yield return new WaitForSeconds(0.75f);
		attack=false;
		idle1=true;
	}
	
	void Idle2(){
		if(idle2){
			GetComponentInChildren<tk2dSpriteAnimator>().Play("Idle");
		}
	}
	
	void Idle1(){
		// checkIdle makes the idle timer start only once per cycle, and resetting checkAttack
		// allows the next shot.
		if(idle1 && !checkIdle){
			checkAttack=false;
			checkIdle=true;
			StartCoroutine("WaitForIdle");
			GetComponentInChildren<tk2dSpriteAnimator>().Play("Idle");
		}
	}
	
	IEnumerator WaitForIdle(){
		yield return new WaitForSeconds(2.8f);
		idle1=false;
		attack=true;
	}
	public void setAttack(bool i){
		attack=i;
	}
	void OnTriggerEnter2D(Collider2D coll){
		if(coll.tag=="Test"){
			gameObject.GetComponentInParent<EnemyBossB01>().Seti();
			Destroy(gameObject);
		}
	}
}
