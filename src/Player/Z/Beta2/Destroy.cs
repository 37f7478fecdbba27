using UnityEngine;

public class Destroy : MonoBehaviour {
	public float timeDestroy;

	// Use this for initialization
	void Start () {
		// This removes the object timeDestroy seconds after it spawns. With 0 it goes at the end
		// of its first frame.
		Destroy(gameObject,timeDestroy);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
