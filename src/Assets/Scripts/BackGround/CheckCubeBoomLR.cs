/*
 * Side trigger of a CubeIceBoom. A fire projectile, or an enemy that is running fast or spinning,
 * sets startCubeCrack. Unlike the CubeIceItem side trigger, enemies here only start the crack and
 * never ask for an immediate destroy.
 */
using UnityEngine ;

public class CheckCubeBoomLR : MonoBehaviour {
    public CubeIceBoom cubeIceBoom;
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    void OnTriggerEnter2D (Collider2D collider)
    {
        // The && stops evaluation early, so ProjectileB is only looked up for colliders tagged
        // ProjectileMain.
        if (collider.tag == "ProjectileMain" && collider.gameObject.GetComponent<ProjectileB>().NameProjectile == "Fire")
        {
            cubeIceBoom.startCubeCrack = true;
        }
        // Contains matches any tag that includes "Enemy".
        if (collider.tag.Contains ("Enemy")) {//Enemy State Run Fast
			if (collider.gameObject.GetComponent<EnemyE00>() != null) {
				if (collider.gameObject.GetComponent<EnemyE00>().EnemyState.RunFast == true){
					cubeIceBoom.startCubeCrack = true;
				}
            }
			// Enemy1 is tested twice: here for RunFast and below for Spin.
			if (collider.gameObject.GetComponent<Enemy1>() != null)
			{
				if (collider.gameObject.GetComponent<Enemy1>().EnemyState.RunFast == true)
				{
					cubeIceBoom.startCubeCrack = true;
				}
			}
            if (collider.gameObject.GetComponent<Enemy1>() != null)
			{
                if (collider.gameObject.GetComponent<Enemy1>().EnemyState.Spin == true)
				{
					cubeIceBoom.startCubeCrack = true;
				}
			}
			if (collider.gameObject.GetComponent<EnemyE01>() != null)
			{
				if (collider.gameObject.GetComponent<EnemyE01>().EnemyState.Spin == true)
				{
					cubeIceBoom.startCubeCrack = true;
				}
			}
            if (collider.gameObject.GetComponent<EnemyE16>() != null)
            {
                if (collider.gameObject.GetComponent<EnemyE16>().EnemyState.Spin == true)
                {
                    cubeIceBoom.startCubeCrack = true;
                }
            }
        }
    }
}
