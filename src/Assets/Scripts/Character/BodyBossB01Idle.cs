using UnityEngine;

public class BodyBossB01Idle : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Tells the parent EnemyBossB01 through Seti, then removes this part. A parent must exist.
	/// </summary>
	void OnTriggerEnter2D(Collider2D coll){
		if(coll.tag=="Test"){
			gameObject.GetComponentInParent<EnemyBossB01>().Seti();
			Destroy(gameObject);
		}
	}
}
