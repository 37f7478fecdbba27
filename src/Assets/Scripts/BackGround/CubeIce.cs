/*
 * Ice block that cracks and is then replaced by a destroy effect. The crack starts from the timer
 * set in Start after timeCubeCrack seconds, or earlier from a fire projectile, a Boom or Kill
 * trigger, or SetStartCubeCrack. Update picks up the flag once, plays the crack animation and
 * schedules CubeDestroy after timeCubeDestroy.
 */
using UnityEngine;

public class CubeIce : MonoBehaviour {
    public tk2dSpriteAnimator animator;
    public bool startCubeCrack;
    public float timeCubeCrack;
    public float timeCubeDestroy;
    public GameObject EffectCubeDestroy;
    GameObject EffecCube;
    bool cubeDestroyScheduled;
    // Use this for initialization
    void Start () {
        animator = GetComponent<tk2dSpriteAnimator>();
        Invoke("CubeCrack", timeCubeCrack);
    }
	
	// Update is called once per frame
	void Update () {
        // cubeDestroyScheduled stops later frames from scheduling CubeDestroy again while
        // startCubeCrack stays true.
        if (startCubeCrack && !cubeDestroyScheduled)
        {
            cubeDestroyScheduled = true;
            animator.Play("Cube Crack");
            Invoke("CubeDestroy", timeCubeDestroy);
        }
	}
    public void CubeCrack()
    {
        if (!startCubeCrack)
        {
            startCubeCrack = true;
        }        
    }
    public void CubeDestroy()
    {
        Vector3 pos = this.transform.position;
        EffecCube = Instantiate(EffectCubeDestroy, pos, Quaternion.identity) as GameObject;
        // The block is removed 0.1 s after the effect spawns.
        Destroy(this.gameObject, 0.1f);
    }
    void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.tag == "ProjectileMain" && collider.gameObject.GetComponent<ProjectileB>().NameProjectile == "Fire")
        {
            startCubeCrack = true;
        }
        if (collider.tag == "Boom")
        {
            startCubeCrack = true;
        }
        if (collider.tag == "Kill")
        {
            startCubeCrack = true;
        }

    }
    /// <summary>
    /// Passing false after the destroy is scheduled does not cancel it.
    /// </summary>
    public void SetStartCubeCrack (bool x)
    {
        startCubeCrack = x;
    }
}
