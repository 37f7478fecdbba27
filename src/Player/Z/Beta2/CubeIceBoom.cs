/*
 * Ice block that breaks into a Boom prefab when hit. OnTriggerEnter2D only raises startCubeCrack.
 * Update consumes that flag, plays the crack clip and schedules CubeCrack one second later, which
 * removes the block and spawns Boom distanceInstantiate above it. The visibility callbacks switch
 * this script, its animator and its sprite on and off together.
 */
using UnityEngine;

public class CubeIceBoom : MonoBehaviour {
	public bool startCubeCrack;
	public bool startCubeDestroy;
	public float distanceInstantiate;
	public GameObject EffectCubeDestroy;
	public GameObject Boom;
	public tk2dSpriteAnimator animator;
	private GameObject EffecCube;
	public Vector3 positionStart;
	public bool check;


	void Start () {
		animator = GetComponent<tk2dSpriteAnimator>();
		positionStart = GetComponent<Transform>().position;
	}
	
	// Update is called once per frame
	void Update () {
		if ( startCubeCrack ) {
			animator.Play("Cube Crack");
			Invoke("CubeCrack",1f);
			startCubeCrack = false;
		}
	}
	public void CubeCrack () {
		if ( !check ){
		Vector3 positionInstantiate = transform.position;
			Destroy(this.gameObject);
			// Destroy takes effect only after the current frame, so the transform can still be
			// read here to place the spawn.
			GameObject boom = Instantiate(Boom) as GameObject;
			boom.transform.position = new Vector3(GetComponent<Transform>().position.x,GetComponent<Transform>().position.y + distanceInstantiate,0);
			check = false;
		}
		
	}
	void OnTriggerEnter2D (Collider2D collider){
		if (collider.tag == "ProjectileMain" && collider.gameObject.GetComponent<ProjectileB>().NameProjectile == "Fire"){
			startCubeCrack = true;
		}
		if (collider.tag == "Boom"){
			startCubeCrack = true;
		}
		if (collider.tag == "Kill"){
			startCubeCrack = true;
		}
	}
	
	public void OnBecameVisible() {
		enabled = true;
		GetComponent<tk2dSpriteAnimator>().enabled = true;
		GetComponent<tk2dSprite>().enabled = true;
	}
	
	public void OnBecameInvisible() {
		enabled = false;
		GetComponent<tk2dSpriteAnimator>().enabled = false;
		GetComponent<tk2dSprite>().enabled = false;
	}
	
}
