/*
 * Ice block with two ways to end. startCubeCrack plays the crack animation and destroys the block
 * timeCubeCrack seconds later. startCubeDestroy destroys it on the next frame. A fire projectile
 * sets the crack flag, and check makes CubeDestroy act only once.
 */
using UnityEngine ;

public class CubeIceAnimation : MonoBehaviour {
    public bool startCubeCrack;
    public bool startCubeDestroy;
    public float timeCubeCrack;
    public float distanceInstantiate;
    public GameObject EffectCubeDestroy;
    public tk2dSpriteAnimator animator;
    GameObject EffecCube;
    public Vector3 positionStart;
    public bool check;
    // Use this for initialization
    void Start () {
        animator = GetComponent<tk2dSpriteAnimator>();
        positionStart = GetComponent<Transform>().position ;
    }
	
	// Update is called once per frame
	void Update () {
        if (startCubeCrack) {
			animator.Play ("Cube Crack");
			Invoke ("CubeDestroy", timeCubeCrack);
			// The flag is cleared at once, so each time it is set queues one delayed call. Extra
			// calls do nothing because of check.
			startCubeCrack = false;
		}
        if (startCubeDestroy)
        {
            
            CubeDestroy();
            startCubeDestroy = false;
        }
    }
    public void CubeCrack()
    {
        animator.Play("Cube Crack");
    }
    public void CubeDestroy()
    {
        
        if (!check)
        {

            // For its last 0.1 s the block sits on the Default layer, so layer-filtered queries
            // for its usual layer no longer find it.
            this.gameObject.layer = LayerMask.NameToLayer("Default");
            Vector3 pos = this.transform.position;
            EffecCube = Instantiate(EffectCubeDestroy, pos, Quaternion.identity) as GameObject;
            Destroy(this.gameObject, 0.1f);
            check = true;
        }        
    }
    void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.tag == "ProjectileMain" && collider.gameObject.GetComponent<ProjectileB>().NameProjectile == "Fire")
        {
            startCubeCrack = true;
        }
    }


}
