/*
 * Bounces a falling player who drops into this trigger. It sets an upward force of 13 and
 * horizontal force, calls SetHealth(1), and raises isAttacked. Another bounce is blocked for 3 s.
 * Update makes the box collider's enabled state follow CheckBoxCollider on every frame.
 */
using UnityEngine;
using System.Collections;

public class checkPlayerJump : MonoBehaviour {

	public BO2Attack bo2attack;
	public bool isAttacked;
	public float force;
	public int i ;
	public bool check;
	public bool CheckBoxCollider;
	// Use this for initialization
	void Start () {
		i = 0;
	}
	
	// Update is called once per frame
	void Update () {
		if (CheckBoxCollider == true) {
			GetComponent<BoxCollider2D>().enabled = true;
		}
		if (CheckBoxCollider == false) {
			GetComponent<BoxCollider2D>().enabled = false;	
		}
	}
	void OnTriggerEnter2D(Collider2D collider){
		// Only a falling player counts, so one rising through the collider from below does not
		// trigger it.
		if (collider.tag == "Player" && check == true && collider.gameObject.GetComponent<MainCharacter>()._controller.State.IsFalling ) {
			collider.GetComponent<Controller>().SetVerticalForce(13);
			UIManager.Instance.SetHealth(1);
			isAttacked = true;
			check = false;
			StartCoroutine("WaitForCheck");
			collider.GetComponent<Controller>().AddHorizontalForce(force);
		}
	}
	IEnumerator WaitForCheck(){
		
		yield return new WaitForSeconds (3f);
		check = true;
		
	}
}
