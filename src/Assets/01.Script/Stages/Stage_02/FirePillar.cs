/*
 * Removes its object timeDestroy seconds after it starts.
 */
using UnityEngine;

public class FirePillar : MonoBehaviour {
	public float timeDestroy;
	void Start () {
		Destroy (this.gameObject, timeDestroy);
	}
	void Update () {
	
	}
}
