/*
 * Moves a column vertically at speedDown while dropping B03SwamIdle units. One unit is added for
 * every 0.85 units travelled below the start point. Each is placed at the start point and parented
 * so it moves with the column. Three of them, at indices bien-1, bien+2 and bien+5, are told to
 * attack after delays. When ground is within 0.4 below, the column stops and tells the parent
 * EnemyBossB03 once to start its third idle attack. After SetRunUp(true) it moves with the negated
 * vertical speed and horizontal speed `speed`, dropping the horizontal part while a wall is within
 * 1 unit to the left.
 */
using UnityEngine;
using System.Collections;

public class B03SwamIdleDown : MonoBehaviour {

	public LayerMask LayerMask;
	private float RayLength=0.4f;
	private float RayLength2=1f;
	public GameObject[] B03SwamIdle;
	public float speedDown;
	public float timeSwam=2f;
	private Vector3 startPos;
	private Vector3 startPos2;
	private int i;
	private RaycastHit2D rayDown;
	private RaycastHit2D rayLeft;
	public float ranger;
	private GameObject[] Swam;
	private B03SwamIdle SwamIdle;
	public bool hitBoss;
	private bool runUp;
	private bool runDown;
	private bool attack;
	private bool checkRandom;
	int bien;
	private float speed;
	private bool checkAttackIdle3;
	void Start () {
		Swam=new GameObject[B03SwamIdle.Length];
		startPos=transform.position;
		runDown=true;
		checkAttackIdle3=false;
	}
	void Update () {
		CheckRayCast();
		Check();
		
	}
	void Check(){
		// checkAttackIdle3 makes this notification happen only once.
		if(rayDown && !checkAttackIdle3){
			checkAttackIdle3=true;
			GetComponentInParent<EnemyBossB03>().SetAttackIdle3(true);
		}
		
		// Landing ends the descent unless runUp is already set; attack then zeroes the velocity
		// each frame.
		if(rayDown && !runUp){
			runDown=false;
			attack=true;
		}
		if(runDown){
			GetComponent<Rigidbody2D>().velocity=new Vector2(0,speedDown);
			if(!checkRandom){
				// Random.Range with ints excludes the maximum, so bien is 1 or 2: attackers are
				// indices 0, 3, 6 or 1, 4, 7. This is picked once per descent.
				bien=Random.Range(1,3);
				checkRandom=true;
			}
			Spam();
		}
		if(attack){
			GetComponent<Rigidbody2D>().velocity=new Vector2(0,0);
		}
		if(runUp){
			attack=false;
			runDown=false;
			// The body is set non-kinematic while running up.
			GetComponent<Rigidbody2D>().isKinematic=false;
			if(!rayLeft){
				GetComponent<Rigidbody2D>().velocity=new Vector2(speed,-speedDown);
			}else{
				GetComponent<Rigidbody2D>().velocity=new Vector2(0,-speedDown);
			}
		}
	}
	public void CheckRayCast(){
		Vector2 newVector=new Vector2(transform.position.x,transform.position.y);
		rayDown = CorgiRayCast(newVector,Vector2.down,RayLength,LayerMask,true,Color.red);
		rayLeft=CorgiRayCast(newVector,Vector2.left,RayLength2,LayerMask,true,Color.red);
	}
	public static RaycastHit2D CorgiRayCast(Vector2 rayOriginPoint, Vector2 rayDirection, float rayDistance, LayerMask mask,bool debug,Color color)
	{
		Debug.DrawRay((Vector3)rayOriginPoint,(Vector3)(rayDirection * rayDistance),color);
		return Physics2D.Raycast(rayOriginPoint, rayDirection, rayDistance,mask);
	}
	void Spam(){
		// At most one unit per frame: unit 0 at 0.85 below the start, unit 1 at 1.7, and so on,
		// until the array is used up.
		if(startPos.y-transform.position.y>= 0.85f*(i+1) && i< B03SwamIdle.Length){
			Swam[i]=Instantiate(B03SwamIdle[i],startPos,Quaternion.identity) as GameObject;
			Swam[i].transform.SetParent(transform);
			Swam[i].transform.position=new Vector3(startPos.x,startPos.y,startPos.z);
			if(i==bien-1||i==bien+2||i==bien+5){
				SwamIdle=Swam[i].GetComponent<B03SwamIdle>();
				if(SwamIdle!=null){
					if(i==bien-1){
						StartCoroutine("WaitForSwam1");
					}
					if(i==bien+2){
						StartCoroutine("WaitForSwam2");
					}
					if(i==bien+5){
						StartCoroutine("WaitForSwam3");
					}
				}
			}
			i++;
		}
		
	}
	/// <summary>
	/// The three delays are timeSwam, timeSwam + 0.5 and timeSwam + 0.1 seconds after each unit
	/// spawns.
	/// </summary>
	IEnumerator WaitForSwam1(){
		yield return new WaitForSeconds(timeSwam);
		if(Swam[bien-1].GetComponent<B03SwamIdle>()!=null){
			Swam[bien-1].GetComponent<B03SwamIdle>().SetAttack(true);
		}
	}
	
	IEnumerator WaitForSwam2(){
		yield return new WaitForSeconds(timeSwam+0.5f);
		if(Swam[bien+2].GetComponent<B03SwamIdle>()!=null){
			Swam[bien+2].GetComponent<B03SwamIdle>().SetAttack(true);
		}
	}
	
	IEnumerator WaitForSwam3(){
		yield return new WaitForSeconds(timeSwam+0.1f);
		if(Swam[bien+5].GetComponent<B03SwamIdle>()!=null){
			Swam[bien+5].GetComponent<B03SwamIdle>().SetAttack(true);
		}
	}
	/// <summary>
	/// Called by a destroyed child. While still descending, the lowered counter already meets its
	/// distance threshold, so the next Spam re-creates that last index.
	/// </summary>
	public void Seti(){
		i--;
	}
	public void SetRunUp(bool x){
		runUp=x;
	}
	public void SetSpeed(float x){
		speed=x;
	}
	
	void OnTriggerEnter2D(Collider2D coll){
		if(coll.tag=="Test"){
			Destroy(gameObject);
		}
	}
}
