/*
 * Trigger under a CubeIceItem: a player entering it sets the cube's startCubeCrack flag.
 */
using UnityEngine ;

public class CheckBelowCubeIce : MonoBehaviour {
    public CubeIceItem cubeIceItem;
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    void OnTriggerEnter2D (Collider2D collider)
    {
        if (collider.tag.Contains("Player")){
			// A player clinging to a wall does not start the crack.
			if (!collider.gameObject.GetComponent<MainCharacter> ().BehaviorState.WallClinging) {
                cubeIceItem.startCubeCrack = true;
            }
        }
    }
}
