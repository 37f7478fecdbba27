/*
 * Ice block that cracks on a timer. Start schedules CubeCrack after timeCubeCrack seconds, which
 * raises a flag that Update consumes once to play the crack clip and schedule removal after
 * timeCubeDestroy.
 */
using UnityEngine;

public class CubeIceB : MonoBehaviour {
	public int status;
	public bool startCubeCrack;
	public float timeCubeCrack;
	public float timeCubeDestroy;
	public GameObject EffectCubeDestroy;
	private GameObject EffecCube;

	void Start () {
		Invoke ("CubeCrack", timeCubeCrack);
	}
	
	// Update is called once per frame
	void Update () {
		if ( startCubeCrack ) {
			startCubeCrack = false;
			// Status 0 picks the small crack clip; any other value picks the big one.
			if ( status == 0 ) {
				GetComponentInChildren<tk2dSpriteAnimator>().Play("Cube Crack");
			} else {
				GetComponentInChildren<tk2dSpriteAnimator>().Play("Big Cube Crack");
			}
			Invoke ("CubeDestroy", timeCubeDestroy);
		}
	}
	public void CubeCrack () {
		startCubeCrack = true;
	}
	public void CubeDestroy () {
		
		Destroy(gameObject,0.1f);
	}
	

}
