using UnityEngine;

public class checkUpBrick : MonoBehaviour {
    // Use this for initialization
    void Start () {
        // The object removes itself 0.5 s after it is spawned, so it only acts briefly.
        Destroy(this.gameObject, 0.5f);
	}
}
