/*
 * A one-shot spawner creates a RollingSpike child when the player reaches a set distance and
 * copies SpeedRun and SpeedDown into the clone's x speeds. End allows only a single spawn, and
 * being off screen disables Update.
 */
using UnityEngine;
using DG.Tweening;

public class RollingSpikeParent : MonoBehaviour {
	public GameObject RollingSpike;
	public float SpeedRun;
	public float SpeedDown;
	public float Distance;
	public GameObject Mainchar;
	bool End;
	bool LeftRight;
	// Use this for initialization
	void Start () {
		Mainchar = GameObject.FindGameObjectWithTag ("Player");
	}
	
	// Update is called once per frame
	void Update () {
		if (SpeedRun >= 0) {
			LeftRight = true;
		} else {
			LeftRight = false;
		}
		if (LeftRight) {
			if (Mainchar.transform.position.x - transform.position.x >= Distance && End == false) {
				InstantiateRoll ();
				End = true;
			}
		}
		if (LeftRight==false) {
			// Example with Distance 5 and the spawner at x 10: a player at x 6 gives 4, which
			// spawns; any player to the right of the spawner also passes.
			if (transform.position.x - Mainchar.transform.position.x <= Distance && End == false) {
				InstantiateRoll ();
				End = true;
			}
		}

	}

	void InstantiateRoll(){
		GameObject clone = Instantiate (RollingSpike) as GameObject;
		clone.transform.parent = gameObject.transform;
		clone.transform.position = new Vector2 (transform.position.x , transform.position.y);
		clone.GetComponent<RollingSpike> ().speedRun.x = SpeedRun;
		clone.GetComponent<RollingSpike> ().speedDown.x = SpeedDown;
	}

    public void OnBecameVisible()
    {
        enabled = true;
    }

    public void OnBecameInvisible()
    {

        enabled = false;
    }

}
