/*
 * Trigger under a CubeIceBoom that sets its startCubeCrack flag when a MainCharacter tagged Player
 * enters without wall clinging.
 */
using UnityEngine;

public class CheckBoomIceBelow : MonoBehaviour {
    public CubeIceBoom cubeIceBoom;
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    void OnTriggerEnter2D(Collider2D collider)
    {
        // This check comes first because the inner test reads BehaviorState from that component.
        if (collider.gameObject.GetComponent<MainCharacter>() != null)
        {
            if (collider.tag.Contains("Player") )
            {
				if (!collider.gameObject.GetComponent<MainCharacter> ().BehaviorState.WallClinging) {
					cubeIceBoom.startCubeCrack = true;
				}
            }
        }
    }
}
