/*
 * Side sensor of a BrickFrag that breaks it when something fast hits it. A RunFast-tagged collider
 * sets CheckE00 for the short destroy delay before calling BrickFragJump. Enemies break it when
 * their Enemy1 state is RunFast or Spin, or when their EnemyE01 or EnemyE16 state is Spin. Once
 * the brick has broken, Update destroys this sensor.
 */
using UnityEngine;
using DG.Tweening;

public class CheckBrickFragColliderEnemy : MonoBehaviour
{
    public BrickFrag Brickfrag;
	Tweener myAnim;
    public bool checkUp;
    public bool checkEnemyE00;
	void Start () {

	}

	void Update () {
        if (this.Brickfrag.checkBrickfragcollider)
        {
            Destroy(this.gameObject);
        }
    }
    void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.tag == "RunFast")
        {
            Brickfrag.CheckE00 = true;
            Brickfrag.BrickFragJump();
        }
        // Contains matches any tag with Enemy anywhere in it.
        if (collider.tag.Contains("Enemy"))
        {
            if (collider.gameObject.GetComponent<Enemy1>() != null && collider.gameObject.GetComponent<Enemy1>().EnemyState.RunFast)
            {
                this.Brickfrag.BrickFragJump();
            }
            if (collider.gameObject.GetComponent<Enemy1>() != null && collider.gameObject.GetComponent<Enemy1>().EnemyState.Spin)
            {
                this.Brickfrag.BrickFragJump();
            }
            if (collider.gameObject.GetComponent<EnemyE01>() != null && collider.gameObject.GetComponent<EnemyE01>().EnemyState.Spin)
            {
                this.Brickfrag.BrickFragJump();
            }
            if (collider.gameObject.GetComponent<EnemyE16>() != null && collider.gameObject.GetComponent<EnemyE16>().EnemyState.Spin)
            {
                this.Brickfrag.BrickFragJump();
            }
        }
    }
}
