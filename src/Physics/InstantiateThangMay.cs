/*
 * Periodically spawns Elevator copies as children and hands each the configured size, speed and
 * destroy time. Spawning runs only while check is true, which Enable- and Disable-tagged triggers
 * switch on and off.
 */
using UnityEngine;

public class InstantiateThangMay : MonoBehaviour {
	public GameObject Elevator;
	GameObject elevator;
	public Vector2 speedElevator;
	public float timeDestroy;
	public int sizeElevator2;

	public bool check;

	public float timeWait;
	float checkTime;

	// Use this for initialization
	void Start () {
		checkTime = 45 * timeWait;
	}
	
	// Update is called once per frame
	void Update () {
		checkTime ++;
		// Counts frames, not seconds. With timeWait 2 the period is 90 and checkTime starts at 90,
		// so the first Update reaches 91 and spawns, then one spawn follows every 90 frames.
		if(System.Convert.ToInt64(checkTime % (45 * timeWait)) == 1 && check == true)
		{
			instantiateElevator();
		}
	}

	public void instantiateElevator(){
		Vector3 temppos = transform.position;
		
		elevator = Instantiate(Elevator, temppos,Quaternion.identity) as GameObject;
		elevator.GetComponent<Elevator>().sizeElevator = sizeElevator2;
		elevator.GetComponent<Elevator>().Speed = speedElevator;
		elevator.GetComponent<Elevator>().timeDestroy = timeDestroy;
		elevator.transform.parent = gameObject.transform;
	} 

	void OnTriggerEnter2D (Collider2D collider) {
		if (collider.tag == "Enable") {
			check = true;
		}
		if (collider.tag == "Disable"){
			check = false;
		}
	}
}
