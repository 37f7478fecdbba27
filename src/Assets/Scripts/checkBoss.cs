/*
 * Makes its box collider solid when an Enemy-tagged collider enters it. Two seconds after
 * bo2Gear.startRunBack is seen set, the collider returns to being a trigger.
 */
using UnityEngine;

public class checkBoss : MonoBehaviour {
		
	public BO2Gear bo2Gear;
	public float positionCheckBoss; 

	// Use this for initialization
	void Start () {
		positionCheckBoss = GetComponent<Transform>().position.x;
	}
	
	// Update is called once per frame
	void Update () {
		if (bo2Gear.startRunBack) {
			// Another delayed call is scheduled on every frame that startRunBack stays true.
			Invoke("TriggerisTrue", 2f);
		}
	}
	void OnTriggerEnter2D(Collider2D collider){
		if (collider.tag == "Enemy") {
			GetComponent<BoxCollider2D>().isTrigger = false;
		}
	}
	public void TriggerisTrue(){
		GetComponent<BoxCollider2D>().isTrigger = true;
	}
}
