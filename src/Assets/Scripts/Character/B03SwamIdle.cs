/*
 * Controls one spawned swarm unit. It stays kinematic until flying. Once attack is set, it fires
 * EnemyE18 copies 0.4 above itself, at most `number` times, spaced by timeSpam. In fly mode it
 * becomes dynamic and moves left at 3 units/s, rising at 1 unit/s whenever ground lies within 0.8
 * below. Touching a Test trigger reports to a parent B03SwamIdleDown if there is one, then
 * destroys the unit.
 */
using UnityEngine;
using System.Collections;

public class B03SwamIdle : MonoBehaviour {

	public LayerMask LayerMask;
	private bool attack;
	public float timeSpam;
	private bool checkAttack;
	private float RayLength=0.8f;
	private int i;
	public int number;
	public GameObject EnemyE18;
	private RaycastHit2D rayDown;
	bool fly;
	// Use this for initialization
	void Start () {
		GetComponent<Rigidbody2D>().isKinematic=true;
	}
	
	// Update is called once per frame
	void Update () {
		CheckRayCast();
		// checkAttack lets only one shot be queued per timeSpam period. Once i reaches number,
		// checkAttack stays true and no more shots are queued.
		if(attack && !checkAttack){
			checkAttack=true;
			if(i<number){
				// The spawn happens 0.5 s later, but the counter goes up at once.
				Invoke("Fire",0.5f);
				i++;
				StartCoroutine("WaitForAttack");
			}
		}
		
		if(fly){
			GetComponent<Rigidbody2D>().isKinematic=false;
			// Velocity is overwritten every frame, so gravity never builds up a downward speed.
			GetComponent<Rigidbody2D>().velocity=new Vector2(-3f,0);
			if(rayDown){
				GetComponent<Rigidbody2D>().velocity=new Vector2(-3f,1f);
			}
		}
	}
	IEnumerator WaitForAttack(){
		yield return new WaitForSeconds(timeSpam);
		checkAttack=false;
	}
	public void SetAttack(bool x){
		attack=x;
	}
	
	public void SetFly(bool x){
		fly=x;
	}
	
	public void Fire(){
		Vector2 newVector2=new Vector2(transform.position.x,transform.position.y+0.4f);
		Instantiate(EnemyE18,newVector2,Quaternion.identity);
	}
	
	void OnTriggerEnter2D(Collider2D coll){
		if(coll.tag=="Test"){
			// GetComponentInParent returns null when the unit is not under a B03SwamIdleDown, and
			// the report is then skipped.
			B03SwamIdleDown idleDown=gameObject.GetComponentInParent<B03SwamIdleDown>();
			if(idleDown!=null){
				idleDown.Seti();
			}
			Destroy(gameObject);
		}
	}
	public void CheckRayCast(){
		Vector2 newVector=new Vector2(transform.position.x,transform.position.y);
		rayDown = CorgiRayCast(newVector,Vector2.down,RayLength,LayerMask,true,Color.red);
	}
	public static RaycastHit2D CorgiRayCast(Vector2 rayOriginPoint, Vector2 rayDirection, float rayDistance, LayerMask mask,bool debug,Color color)
	{
		Debug.DrawRay((Vector3)rayOriginPoint,(Vector3)(rayDirection * rayDistance),color);
		return Physics2D.Raycast(rayOriginPoint, rayDirection, rayDistance,mask);
	}
}
