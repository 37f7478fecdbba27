/*
 * Tracks boss bombs that land in this trigger and turns each one into fire pillars. Which kind is
 * used depends on bo2gun.checkTypeBom. In one mode a bomb becomes a single pillar 0.6 below it. In
 * the other it becomes a row of pillars 1.3 below it that spreads outward in both directions over
 * 0.9 s. The landing counter i is compared every frame against a mode-specific count, and reaching
 * it sets the gear's start flag and clears both platforms' check flags.
 */
using UnityEngine;

public class checkBomDown : MonoBehaviour {

	/// <summary>
	/// Number of boss bombs caught since Start. Update compares it for exact equality, so its
	/// effect holds only while it equals the target count.
	/// </summary>
	public int i;
	public BO2Gun bo2gun;
	public BO2Gear bo2gear;
	public BO2Platform bo2platform1;
	public BO2Platform bo2platform2;

	public GameObject FirePillarSmall;

	/// <summary>
	/// The positionColliderBomBig1 to Big19 fields are recomputed from positionColliderBomBig each
	/// time their spawn method runs. Only positionColliderBomBig carries state between calls.
	/// </summary>
	public Vector2 positionColliderBomSmall;
	public Vector2 positionColliderBomBig;
	public Vector2 positionColliderBomBig1;
	public Vector2 positionColliderBomBig2;
	public Vector2 positionColliderBomBig3;
	public Vector2 positionColliderBomBig4;
	public Vector2 positionColliderBomBig5;
	public Vector2 positionColliderBomBig6;
	public Vector2 positionColliderBomBig7;
	public Vector2 positionColliderBomBig8;
	public Vector2 positionColliderBomBig9;
	public Vector2 positionColliderBomBig11;
	public Vector2 positionColliderBomBig12;
	public Vector2 positionColliderBomBig13;
	public Vector2 positionColliderBomBig14;
	public Vector2 positionColliderBomBig15;
	public Vector2 positionColliderBomBig16;
	public Vector2 positionColliderBomBig17;
	public Vector2 positionColliderBomBig18;
	public Vector2 positionColliderBomBig19;


	// Use this for initialization
	void Start () {
		i = 0;
	}
	
	// Update is called once per frame
	void Update () {
		// With checkTypeBom false the trigger is the third caught bomb, and with it true the
		// trigger is the second. The assignments repeat every frame while i stays at that value.
		if (bo2gun.checkTypeBom == false && i==3 ){
			bo2gear.start = true;
			bo2platform1.check = false;
			bo2platform2.check = false;
		}
		if (bo2gun.checkTypeBom == true && i==2 ){
			bo2gear.start = true;
			bo2platform1.check = false;
			bo2platform2.check = false;
		}
	}
	
	void OnTriggerEnter2D (Collider2D collider) {
		if (collider.tag == "BomBoss" && bo2gun.checkTypeBom == false) {
			i++;
			// The Vector3 is narrowed to Vector2 on assignment and widened back to z = 0 by
			// Instantiate.
			positionColliderBomSmall = new Vector3 (collider.gameObject.GetComponent<Transform> ().position.x, 
			                                        collider.gameObject.GetComponent<Transform> ().position.y - 0.6f, 0);
			Instantiate (FirePillarSmall, positionColliderBomSmall, Quaternion.identity);
			Destroy(collider.gameObject);
		}
		if (collider.tag == "BomBoss" && bo2gun.checkTypeBom == true) {
			i++;
			// Stored in a field instead of a local because the Invoke'd spawn methods read it
			// later. A second bomb caught within 0.9 s moves the pillars still pending from the
			// first.
			positionColliderBomBig = new Vector3(collider.gameObject.GetComponent<Transform>().position.x,
			                                     collider.gameObject.GetComponent<Transform>().position.y - 1.3f,0);
			InstantiateFirePillarBig();
			// The right-hand pillars (Big1 to Big9, +0.4 to +3.6) and left-hand pillars (Big11 to
			// Big19, −0.4 to −3.6) share the same delays. Each 0.1 s step therefore adds one
			// pillar on each side, 0.4 further out. At 0.5 s, for example, pillars appear at x +
			// 2.0 and x − 2.0.
			Invoke("InstantiateFirePillarBig1",0.1f);
			Invoke("InstantiateFirePillarBig2",0.2f);
			Invoke("InstantiateFirePillarBig3",0.3f);
			Invoke("InstantiateFirePillarBig4",0.4f);
			Invoke("InstantiateFirePillarBig5",0.5f);
			Invoke("InstantiateFirePillarBig6",0.6f);
			Invoke("InstantiateFirePillarBig7",0.7f);
			Invoke("InstantiateFirePillarBig8",0.8f);
			Invoke("InstantiateFirePillarBig9",0.9f);
			Invoke("InstantiateFirePillarBig11",0.1f);
			Invoke("InstantiateFirePillarBig12",0.2f);
			Invoke("InstantiateFirePillarBig13",0.3f);
			Invoke("InstantiateFirePillarBig14",0.4f);
			Invoke("InstantiateFirePillarBig15",0.5f);
			Invoke("InstantiateFirePillarBig16",0.6f);
			Invoke("InstantiateFirePillarBig17",0.7f);
			Invoke("InstantiateFirePillarBig18",0.8f);
			Invoke("InstantiateFirePillarBig19",0.9f);
			Destroy(collider.gameObject);
		}
	}
	/// <summary>
	/// The centre pillar spawns with no delay. The side pillars below each offset the stored centre
	/// by a fixed x step at the same height.
	/// </summary>
	public void InstantiateFirePillarBig(){
		Instantiate(FirePillarSmall,positionColliderBomBig,Quaternion.identity);
	}
	public void InstantiateFirePillarBig1(){
		positionColliderBomBig1 = new Vector3(positionColliderBomBig.x + 0.4f ,positionColliderBomBig.y,0);
		Instantiate(FirePillarSmall,positionColliderBomBig1,Quaternion.identity);
	}
	public void InstantiateFirePillarBig2(){
		positionColliderBomBig2 = new Vector3(positionColliderBomBig.x + 0.8f ,positionColliderBomBig.y,0);
		Instantiate(FirePillarSmall,positionColliderBomBig2,Quaternion.identity);
	}
	public void InstantiateFirePillarBig3(){
		positionColliderBomBig3 = new Vector3(positionColliderBomBig.x + 1.2f ,positionColliderBomBig.y,0);
		Instantiate(FirePillarSmall,positionColliderBomBig3,Quaternion.identity);
	}
	public void InstantiateFirePillarBig4(){
		positionColliderBomBig4 = new Vector3(positionColliderBomBig.x + 1.6f ,positionColliderBomBig.y,0);
		Instantiate(FirePillarSmall,positionColliderBomBig4,Quaternion.identity);
	}
	public void InstantiateFirePillarBig5(){
		positionColliderBomBig5 = new Vector3(positionColliderBomBig.x + 2f ,positionColliderBomBig.y,0);
		Instantiate(FirePillarSmall,positionColliderBomBig5,Quaternion.identity);
	}
	public void InstantiateFirePillarBig6(){
		positionColliderBomBig6 = new Vector3(positionColliderBomBig.x + 2.4f, positionColliderBomBig.y, 0);
		Instantiate(FirePillarSmall,positionColliderBomBig6,Quaternion.identity);
	}
	public void InstantiateFirePillarBig7(){
		positionColliderBomBig7 = new Vector3(positionColliderBomBig.x + 2.8f ,positionColliderBomBig.y,0);
		Instantiate(FirePillarSmall,positionColliderBomBig7,Quaternion.identity);
	}
	public void InstantiateFirePillarBig8(){
		positionColliderBomBig8 = new Vector3(positionColliderBomBig.x + 3.2f ,positionColliderBomBig.y,0);
		Instantiate(FirePillarSmall,positionColliderBomBig8,Quaternion.identity);
	}
	public void InstantiateFirePillarBig9(){
		positionColliderBomBig9 = new Vector3(positionColliderBomBig.x + 3.6f ,positionColliderBomBig.y,0);
		Instantiate(FirePillarSmall,positionColliderBomBig9,Quaternion.identity);
	}
	
	/// <summary>
	/// Left-hand mirror of the right-hand series, subtracting the same offsets from the centre.
	/// </summary>
	public void InstantiateFirePillarBig11(){
		positionColliderBomBig11 = new Vector3(positionColliderBomBig.x - 0.4f ,positionColliderBomBig.y,0);
		Instantiate(FirePillarSmall,positionColliderBomBig11,Quaternion.identity);
	}
	public void InstantiateFirePillarBig12(){
		positionColliderBomBig12 = new Vector3(positionColliderBomBig.x - 0.8f ,positionColliderBomBig.y,0);
		Instantiate(FirePillarSmall,positionColliderBomBig12,Quaternion.identity);
	}
	public void InstantiateFirePillarBig13(){
		positionColliderBomBig13 = new Vector3(positionColliderBomBig.x - 1.2f ,positionColliderBomBig.y,0);
		Instantiate(FirePillarSmall,positionColliderBomBig13,Quaternion.identity);
	}
	public void InstantiateFirePillarBig14(){
		positionColliderBomBig14 = new Vector3(positionColliderBomBig.x - 1.6f ,positionColliderBomBig.y,0);
		Instantiate(FirePillarSmall,positionColliderBomBig14,Quaternion.identity);
	}
	public void InstantiateFirePillarBig15(){
		positionColliderBomBig15 = new Vector3(positionColliderBomBig.x - 2f ,positionColliderBomBig.y,0);
		Instantiate(FirePillarSmall,positionColliderBomBig15,Quaternion.identity);
	}
	public void InstantiateFirePillarBig16(){
		positionColliderBomBig16 = new Vector3(positionColliderBomBig.x - 2.4f, positionColliderBomBig.y, 0);
		Instantiate(FirePillarSmall,positionColliderBomBig16,Quaternion.identity);
	}
	public void InstantiateFirePillarBig17(){
		positionColliderBomBig17 = new Vector3(positionColliderBomBig.x - 2.8f ,positionColliderBomBig.y,0);
		Instantiate(FirePillarSmall,positionColliderBomBig17,Quaternion.identity);
	}
	public void InstantiateFirePillarBig18(){
		positionColliderBomBig18 = new Vector3(positionColliderBomBig.x - 3.2f ,positionColliderBomBig.y,0);
		Instantiate(FirePillarSmall,positionColliderBomBig18,Quaternion.identity);
	}
	public void InstantiateFirePillarBig19(){
		positionColliderBomBig19 = new Vector3(positionColliderBomBig.x - 3.6f ,positionColliderBomBig.y,0);
		Instantiate(FirePillarSmall,positionColliderBomBig19,Quaternion.identity);
	}
}
