/*
 * Ice block that shatters into an effect and can drop an item. Triggers raise startCubeCrack, and
 * Update turns that into the crack clip plus a CubeDestroy call delayed by timeCubeCrack. Setting
 * startCubeDestroy skips the delay. CubeDestroy does the spawning and removal, guarded by check.
 */
using UnityEngine;

public class CubeIceItem : MonoBehaviour {
	public bool startCubeCrack;
	public bool startCubeDestroy;
	public float timeCubeCrack;
	public float distanceInstantiate;
	public GameObject EffectCubeDestroy;
	public GameObject Item;
	public tk2dSpriteAnimator animator;
	private GameObject EffecCube;
	public Vector3 positionStart;
	public bool check;
	public bool checkItem;


	void Start () {
		animator = GetComponent<tk2dSpriteAnimator>();
		positionStart = GetComponent<Transform>().position;
	}
	
	// Update is called once per frame
	void Update () {
		if ( startCubeCrack ) {
			animator.Play("Cube Crack");
			Invoke("CubeDestroy",timeCubeCrack);
			startCubeCrack = false;
		}
		if ( startCubeDestroy ) {
			CubeDestroy();
			startCubeDestroy = false;
		}
	}
	public void CubeCrack () {
		animator.Play("Cube Crack");

	}
	public void CubeDestroy () {
		// Hits on different frames can schedule several CubeDestroy calls; check makes every call
		// after the first do nothing.
		if ( !check ){
			gameObject.layer = LayerMask.NameToLayer("Default");
			Vector3 positionInstantiate = transform.position;
			EffecCube = Instantiate (EffectCubeDestroy, positionInstantiate, Quaternion.identity) as GameObject;
			Destroy(gameObject,0.1f);
			// With checkItem set, Item appears distanceInstantiate above the block with z forced
			// to 0; for example, 0.5 above a block at y 2 gives y 2.5.
			if ( checkItem ){
				GameObject boom = Instantiate(Item);
				boom.transform.position = new Vector3(GetComponent<Transform>().position.x,GetComponent<Transform>().position.y + distanceInstantiate,0);
			}
			check = true;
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
