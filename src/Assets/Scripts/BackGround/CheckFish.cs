using UnityEngine;

public class CheckFish : MonoBehaviour {
    public FishFly fishFly;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    void OnTriggerEnter2D (Collider2D collider)
    {
        // A fish in ice is ignored. The first BoxCollider2D on this object or its parents is
        // turned off so the kill fires once.
        if (collider.tag == "Player"&& !fishFly.FishCubeIce)
        {
            fishFly.startDie = true;
            GetComponentInParent<BoxCollider2D>().enabled = false;
        }
    }
}
