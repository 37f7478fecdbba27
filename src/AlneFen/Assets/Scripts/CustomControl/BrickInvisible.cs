/*
 * On spawn, creates brickInvisible[soItem] half a unit above this object. It then bumps this
 * object up 0.5 units and back, 0.3 s each way, after a 0.05 s delay.
 */
using UnityEngine;
using DG.Tweening;

public class BrickInvisible : MonoBehaviour {

    public GameObject[] brickInvisible;
    Tweener myAnim;
    public Vector3 PositionStart;
    public int soItem;

    // Use this for initialization
    void Start () {
        PositionStart = new Vector3(transform.position.x, transform.position.y + 0.5f, transform.position.z);
        Instantiate(brickInvisible[soItem], PositionStart, Quaternion.identity);
        if (myAnim == null || myAnim.IsPlaying() == false)
        {
            myAnim = transform.DOMoveY(transform.position.y + 0.5f, 0.3f).SetLoops(2, LoopType.Yoyo).SetDelay(0.05f).SetAutoKill().Play();
        }
    }
}
