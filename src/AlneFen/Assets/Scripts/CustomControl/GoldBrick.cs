using UnityEngine;
using System.Collections;

public class GoldBrick : MonoBehaviour {
    private tk2dSpriteAnimator animator;

    /// <summary>
    /// check_GoldBrick reads this list and spawns one entry per player hit.
    /// </summary>
    public GameObject[] item;
    // Use this for initialization
    void Start () {
        this.animator = GetComponent<tk2dSpriteAnimator>();
    }
	
	// Update is called once per frame
	void Update () {
	}
    // Kích hoạt Brick
    public  void BrickDisable()
    {
        StartCoroutine(BrickDisableAfterFinish());
        // animator is fetched in Start, so this must not be called before Start has run.
        animator.Play("BrickDisable");
     }
    IEnumerator BrickDisableAfterFinish()
    {
        // kiểm tra đang Animate
        while (animator.Playing)
        {
            yield return null;
        }
    }
}
