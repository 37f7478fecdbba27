/*
 * Lets fast or spinning enemies pop items out of a Brick. When an Enemy-tagged collider enters and
 * check_brickdisable's counter x is still below the brick's item count, each matching case bumps
 * the parent 0.3 units and calls Brick.InstantiateIem. The cases are EnemyE00 RunFast, Enemy1
 * RunFast or Spin, EnemyE01 Spin and EnemyE16 Spin. Once x equals the item count, the brick is
 * disabled. This class only reads x, which is shared with the player sensor.
 */
using UnityEngine;
using DG.Tweening;
public class checkColliderEnemy : MonoBehaviour
{
    public check_brickdisable checkBrickDisable;
    public float DomoveY;
    public Brick brick;
    Tweener myAnim;
    public bool checkUp;
    // Use this for initialization
    void Start()
    {

    }
    // Update is called once per frame
    void Update () {

    }
    void OnTriggerEnter2D(Collider2D collider)
    {
        // check xuất hiện BrichItem sau khi va chạm vào Enemy
        if (collider.tag.Contains("Enemy") && this.checkBrickDisable.x <= this.brick.item.Length - 1)
        {
            // element E00
            if (collider.gameObject.GetComponent<EnemyE00>() != null && collider.gameObject.GetComponent<EnemyE00>().EnemyState.RunFast)
            {
                // Only one bump runs at a time. A hit during the roughly 0.25 s bump still spawns
                // an item but does not restart the motion.
                if (myAnim == null || myAnim.IsPlaying() == false)
                {
                    myAnim = transform.parent.DOMoveY(transform.parent.position.y + 0.3f, 0.1f).SetLoops(2, LoopType.Yoyo).SetDelay(0.05f).SetAutoKill().Play();
                }
                // tạo item
                this.brick.InstantiateIem();
            }
            // element E01
            if (collider.gameObject.GetComponent<Enemy1>() != null && collider.gameObject.GetComponent<Enemy1>().EnemyState.RunFast)
            {
                if (myAnim == null || myAnim.IsPlaying() == false)
                {
                    myAnim = transform.parent.DOMoveY(transform.parent.position.y + 0.3f, 0.1f).SetLoops(2, LoopType.Yoyo).SetDelay(0.05f).SetAutoKill().Play();
                }
                // tạo item
                this.brick.InstantiateIem();
            }
        
            // The cases are separate ifs, so an Enemy1 that is both RunFast and Spin calls
            // InstantiateIem twice in one hit.
            if (collider.gameObject.GetComponent<Enemy1>() != null && collider.gameObject.GetComponent<Enemy1>().EnemyState.Spin)
            {
                if (myAnim == null || myAnim.IsPlaying() == false)
                {
                    myAnim = transform.parent.DOMoveY(transform.parent.position.y + 0.3f, 0.1f).SetLoops(2, LoopType.Yoyo).SetDelay(0.05f).SetAutoKill().Play();
                }
                // tạo item
                this.brick.InstantiateIem();
            }

            if (collider.gameObject.GetComponent<EnemyE01>() != null && collider.gameObject.GetComponent<EnemyE01>().EnemyState.Spin)
            {
                if (myAnim == null || myAnim.IsPlaying() == false)
                {
                    myAnim = transform.parent.DOMoveY(transform.parent.position.y + 0.3f, 0.1f).SetLoops(2, LoopType.Yoyo).SetDelay(0.05f).SetAutoKill().Play();
                }
                // tạo item
                this.brick.InstantiateIem();
            }

            if (collider.gameObject.GetComponent<EnemyE16>() != null && collider.gameObject.GetComponent<EnemyE16>().EnemyState.Spin)
            {
                if (myAnim == null || myAnim.IsPlaying() == false)
                {
                    myAnim = transform.parent.DOMoveY(transform.parent.position.y + 0.3f, 0.1f).SetLoops(2, LoopType.Yoyo).SetDelay(0.05f).SetAutoKill().Play();
                }
                // tạo item
                this.brick.InstantiateIem();
            }
        }

        // Checked on every trigger, for any collider, after the spawn attempts. It uses ==, so it
        // fires only when x lands exactly on the item count.
        if (this.brick.item.Length == this.checkBrickDisable.x )
        {
            this.brick.BrickDisable();
        }
    }
}
