/*
 * Moves horizontally at speed.x with vertical velocity forced to 0. It drops a B03SwamIdle unit
 * for every 0.9 units travelled left of its start point. Each unit is placed at the start point,
 * parented, made dynamic and switched to fly mode. The runner destroys itself after 10 seconds.
 */
using UnityEngine;

public class B03SwamRun : MonoBehaviour {

	public LayerMask LayerMask;
	public GameObject[] B03SwamIdle;
	public Vector2 speed;
	private Vector3 startPos;
	private int i;
	private RaycastHit2D rayDown;
	private GameObject[] Swam;
	private B03SwamIdle SwamIdle;
	void Start () {
		Swam=new GameObject[B03SwamIdle.Length];
		startPos=transform.position;
		Destroy(gameObject,10f);
	}
	
	// Update is called once per frame
	void Update () {
		GetComponent<Rigidbody2D>().velocity=new Vector2(speed.x,0);
		Spam();
	}
	
	void Check(){
	}
	
	void Spam(){
		// Only leftward travel counts, because startPos.x minus the current x must grow. Unit 0
		// spawns 0.9 left of the start, unit 1 at 1.8, and so on, one per frame.
		if(startPos.x-transform.position.x>=0.9f*(i+1) && i< B03SwamIdle.Length){
			Swam[i]=Instantiate(B03SwamIdle[i],startPos,Quaternion.identity) as GameObject;
			Swam[i].transform.SetParent(transform);
			Swam[i].transform.position=new Vector3(startPos.x,startPos.y,startPos.z);
			Swam[i].GetComponent<Rigidbody2D>().isKinematic=false;
			
			SwamIdle=Swam[i].GetComponent<B03SwamIdle>();
			if(SwamIdle!=null){
				Swam[i].GetComponent<B03SwamIdle>().SetFly(true);
				
			}
			i++;
		}
		
	}
}
