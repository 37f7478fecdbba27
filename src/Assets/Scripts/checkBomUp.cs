/*
 * Catches boss bombs fired up into this trigger and drops a volley back down at precomputed spots,
 * then blocks further volleys for 4 s. A caught bomb sets check. The next Update picks one of four
 * volleys from bo2attack.checkSide (left or right set) and bo2gun.checkTypeBom. The two volley
 * types are three small bombs at staggered delays, or one big bomb dropped twice at the same spot.
 * Each volley clears check and checkGunOnce, and a coroutine restores checkGunOnce after 4 s.
 */
using UnityEngine;
using System.Collections;

public class checkBomUp : MonoBehaviour {

	public GameObject SmallBom;
	public GameObject BigBom;
	public float PosSmallBomLeftX;
	public float PosSmallBomRightX;
	public float PosBigBomLeftX;
	public float PosBigBomRightX;
	Vector2 positionStartSmallBomLeft1;
	Vector2 positionStartSmallBomLeft2;
	Vector2 positionStartSmallBomLeft3;
	Vector2 positionStartBigBomLeft;
	Vector2 PositionStartSmallBomRight1;
	Vector2 PositionStartSmallBomRight2;
	Vector2 PositionStartSmallBomRight3;
	Vector2 positionStartBigBomRight;
	public float distanceBetweenSmallBom;
	public bool check;
	public BO2Attack bo2attack;
	public BO2Gun bo2gun;
	public bool checkGunOnce;

	// Use this for initialization
	void Start () {
		// Each spawn point is 2 units below this object and offset in x from it. The three small
		// slots per side step by distanceBetweenSmallBom. For example, PosSmallBomLeftX = −3 with
		// spacing 1 at x = 10 gives left slots 7, 8 and 9.
		positionStartSmallBomLeft1 = new Vector2(PosSmallBomLeftX + transform.position.x,
		                                         GetComponent<Transform>().position.y - 2);
		positionStartSmallBomLeft2 = new Vector2(PosSmallBomLeftX + distanceBetweenSmallBom + transform.position.x,
		                                         GetComponent<Transform>().position.y - 2);
		positionStartSmallBomLeft3 = new Vector2(PosSmallBomLeftX + 2*distanceBetweenSmallBom+ transform.position.x,
		                                         GetComponent<Transform>().position.y - 2);
		PositionStartSmallBomRight1 = new Vector2(PosSmallBomRightX + transform.position.x,
		                                          GetComponent<Transform>().position.y - 2);
		PositionStartSmallBomRight2 = new Vector2(PosSmallBomRightX + distanceBetweenSmallBom+ transform.position.x,
		                                          GetComponent<Transform>().position.y - 2);
		PositionStartSmallBomRight3 = new Vector2(PosSmallBomRightX + 2*distanceBetweenSmallBom + transform.position.x,
		                                          GetComponent<Transform>().position.y - 2);
		positionStartBigBomLeft = new Vector2(PosBigBomLeftX + transform.position.x,
		                                      GetComponent<Transform>().position.y - 2);
		positionStartBigBomRight = new Vector2(PosBigBomRightX + transform.position.x,
		                                       GetComponent<Transform>().position.y-2);
	}

	void Update () {
		// The first matching branch clears check, so at most one volley is scheduled per caught
		// bomb.
		if (check == true && bo2attack.checkSide == true && bo2gun.checkTypeBom == true && checkGunOnce== true) {
			// Slot 2 drops first at 2.0 s, then slot 3 at 2.2 s, then slot 1 at 2.4 s.
			Invoke("InstantiateSmallBom1L",2.4f);
			Invoke("InstantiateSmallBom2L",2f);
			Invoke("InstantiateSmallBom3L",2.2f);
			check = false;
			checkGunOnce = false;
			StartCoroutine("WaitForCheckGunOne");
			StartCoroutine("WaitForIsTriggerTrue");
		}
		if (check == true && bo2attack.checkSide == false && bo2gun.checkTypeBom == true && checkGunOnce== true) {
			Invoke("InstantiateSmallBom1R",2.4f);
			Invoke("InstantiateSmallBom2R",2f);
			Invoke("InstantiateSmallBom3R",2.2f);
			check = false;
			checkGunOnce = false;
			StartCoroutine("WaitForCheckGunOne");
			StartCoroutine("WaitForIsTriggerTrue");
		}
		if (check == true && bo2attack.checkSide == true && bo2gun.checkTypeBom == false && checkGunOnce== true) {
			// The big bomb is scheduled twice at the same left spawn point, 2 s apart.
			Invoke("InstaniateBigBomL",1f);
			Invoke("InstaniateBigBomL",3f);
			check = false;
			checkGunOnce = false;
			StartCoroutine("WaitForCheckGunOne");
			StartCoroutine("WaitForIsTriggerTrue");
		}
		if (check == true && bo2attack.checkSide == false && bo2gun.checkTypeBom == false && checkGunOnce== true) {
			Invoke("InstaniateBigBomR",1f);
			Invoke("InstaniateBigBomR",3f);
			check = false;
			checkGunOnce = false;
			StartCoroutine("WaitForCheckGunOne");
			StartCoroutine("WaitForIsTriggerTrue");
		}
	}
	
	void OnTriggerEnter2D (Collider2D collider) {
		// While checkGunOnce is false, arriving bombs are neither counted nor destroyed by this
		// trigger.
		if (collider.tag == "BomBoss" && checkGunOnce == true) {
			check = true;
			Destroy(collider.gameObject);
		}
	}

	public void InstantiateSmallBom1L(){
		// The flag is set on the prefab's BomBoss before Instantiate, so the spawned copy starts
		// with check already true.
		SmallBom.GetComponent<BomBoss> ().check = true;
		Instantiate (SmallBom, positionStartSmallBomLeft1, Quaternion.identity);

	}
	public void InstantiateSmallBom2L(){
		SmallBom.GetComponent<BomBoss> ().check = true;
		Instantiate (SmallBom, positionStartSmallBomLeft2, Quaternion.identity);

	}
	public void InstantiateSmallBom3L(){
		SmallBom.GetComponent<BomBoss> ().check = true;
		Instantiate (SmallBom, positionStartSmallBomLeft3, Quaternion.identity);

	}
	public void InstantiateSmallBom1R(){
		SmallBom.GetComponent<BomBoss> ().check = true;
		Instantiate (SmallBom, PositionStartSmallBomRight1, Quaternion.identity);
		
	}
	public void InstantiateSmallBom2R(){
		SmallBom.GetComponent<BomBoss> ().check =true;
		Instantiate (SmallBom, PositionStartSmallBomRight2, Quaternion.identity);
		
	}
	public void InstantiateSmallBom3R(){
		SmallBom.GetComponent<BomBoss> ().check = true;
		Instantiate (SmallBom, PositionStartSmallBomRight3, Quaternion.identity);
		
	}
	public void InstaniateBigBomL(){
		BigBom.GetComponent<BomBoss> ().check = true;
		Instantiate (BigBom, positionStartBigBomLeft, Quaternion.identity);
	}
	public void InstaniateBigBomR(){
		BigBom.GetComponent<BomBoss> ().check = true;
		Instantiate (BigBom, positionStartBigBomRight, Quaternion.identity);
	}
	IEnumerator WaitForIsTriggerTrue(){

		yield return new WaitForSeconds (4f);

	}
	IEnumerator WaitForCheckGunOne(){

		// Re-arms catching 4 s after a volley is scheduled. The small volley's last drop falls at
		// 2.4 s and the big volley's at 3 s, so both complete before re-arming.
		yield return new WaitForSeconds (4f);
		checkGunOnce = true;
	}
}
