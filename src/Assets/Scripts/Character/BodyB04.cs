/*
 * When it touches a Test-tagged trigger, it calls Seti on the parent EnemyBossB04 and destroys
 * itself.
 */
using UnityEngine;

public class BodyB04 : MonoBehaviour {

	void OnTriggerEnter2D(Collider2D coll){
		if(coll.tag=="Test"){
			gameObject.GetComponentInParent<EnemyBossB04>().Seti();
			Destroy(gameObject);
		}
	}
}
