/*
 * Breaks a brick into four flying fragments. BrickFragJump is called by the check_brickfrag and
 * CheckBrickFragColliderEnemy sensors, or by Boom, Kill and BomBoss triggers here. It plays
 * Sounds, spawns item[0] to item[3] at the brick, arcs two to the left and two to the right with
 * spins, then destroys the brick. Setting checkBrickfragcollider tells the enemy sensors to
 * destroy themselves. Separately, Update watches the three sensors' checkUp flags and spawns the
 * checkUp prefab at the brick's starting position.
 */
using UnityEngine;
using DG.Tweening;

public class BrickFrag : MonoBehaviour
{
    // chứa Animation
    Sequence myAnim0, myAnim1, myAnim2, myAnim3;
    Tweener myAnim0Rotate, myAnim1Rotate, myAnim2Rotate, myAnim3Rotate;
    // khai báo các biến
    // mảng chứa các đối tượng được khởi tạo
    public GameObject[] item;
    //Vế theo DoTween
    public Vector3 brickfragEndValue1, brickfragEndValue2;
    // chỉnh Rotate
    public Vector3 brickFragRotate1, brickFragRotate2;
    // lưu giá trị của Y để khi di chuyển sẽ có giá trị tham chiếu
    public float positionYBrick;
    // khởi tạo giá trị checkUp để check va chạm với đối tượng bên dưới
    public GameObject checkUp;
    public check_brickfrag CheckBrickFrag;
    public CheckBrickFragColliderEnemy checkEnemy1;
    public CheckBrickFragColliderEnemy checkEnemy2;

    public Vector3 positionStart;
    public AudioClip Sounds;
    public bool checkBrickfragcollider;
    public bool CheckE00;
    /// <summary>
    /// Counts BrickFragJump calls. Only the first call, with i at 0, breaks the brick, so extra
    /// hits while the destroy is pending do nothing.
    /// </summary>
    int i;

    void Start()
    {
        // Fragment landing heights are measured from this y recorded at start, not from the
        // current position.
        positionYBrick = GetComponent<Transform>().position.y;
        positionStart = GetComponent<Transform>().position;
    }

    void Update()
    {
        if (CheckBrickFrag.checkUp || this.checkEnemy1.checkUp || this.checkEnemy2.checkUp)
        {
            // All three flags are cleared together, so one hit spawns one object rather than one
            // per frame.
            Object.Instantiate(checkUp, this.positionStart, Quaternion.identity);
            CheckBrickFrag.checkUp = false;
            checkEnemy1.checkUp = false;
            checkEnemy2.checkUp = false;
        }
    }

    public void BrickFragJump()
    {
        if (i == 0)
        {
            // Set first, so the enemy sensors see it on their next Update and destroy themselves.
            checkBrickfragcollider = true;
            if (Sounds != null)
            {
                SoundsManager.Instance.PlaySound(Sounds, transform.position);
            }
            GameObject clone0 = Instantiate(item[0]) as GameObject;

            clone0.transform.position = new Vector3(GetComponent<Transform>().position.x, GetComponent<Transform>().position.y, 0);
            // The left pair lands 2.5 units left of the current x and 15 below the start height.
            // For example, a brick at (10, 4) sends them toward (7.5, -11).
            brickfragEndValue1 = new Vector3(transform.position.x - 2.5f, positionYBrick - 15, 0);
            // 1440 degrees is four full turns. FastBeyond360 keeps the whole rotation instead of
            // the shortest path, and the 3 s spin outlasts the 1.5 s jump.
            brickFragRotate1 = new Vector3(0, 0, 1440);

            // nhảy
            if (myAnim0 == null || myAnim0.IsPlaying() == false || myAnim0Rotate == null || myAnim0Rotate.IsPlaying() == false)
            {
                // One arc of height 9 over 1.5 s; its partner below uses height 7, so the two
                // fragments fly apart.
                myAnim0 = clone0.transform.DOJump(brickfragEndValue1, 9f, 1, 1.5f, false);
                myAnim0Rotate = clone0.transform.DORotate(brickFragRotate1, 3f, RotateMode.FastBeyond360);
            }

            GameObject clone1 = Instantiate(item[1]) as GameObject;

            clone1.transform.position = new Vector3(GetComponent<Transform>().position.x, GetComponent<Transform>().position.y, 0);

            if (myAnim1 == null || myAnim1.IsPlaying() == false || myAnim1Rotate == null || myAnim1Rotate.IsPlaying() == false)
            {
                myAnim1 = clone1.transform.DOJump(brickfragEndValue1, 7f, 1, 1.5f, false);
                myAnim1Rotate = clone1.transform.DORotate(brickFragRotate1, 3f, RotateMode.FastBeyond360);
            }

            // The right pair mirrors the left: 2.5 units to the right, spinning the other way.
            brickfragEndValue2 = new Vector3(transform.position.x + 2.5f, positionYBrick - 15, 0);
            brickFragRotate2 = new Vector3(0, 0, -1440);
            GameObject clone2 = Instantiate(item[2]) as GameObject;

            clone2.transform.position = new Vector3(GetComponent<Transform>().position.x, GetComponent<Transform>().position.y, 0);

            if (myAnim2 == null || myAnim2.IsPlaying() == false || myAnim2Rotate == null || myAnim2Rotate.IsPlaying() == false)
            {
                myAnim2 = clone2.transform.DOJump(brickfragEndValue2, 9f, 1, 1.5f, false);
                myAnim2Rotate = clone2.transform.DORotate(brickFragRotate2, 3f, RotateMode.FastBeyond360);
            }
            GameObject clone3 = Instantiate(item[3]) as GameObject;
            clone3.transform.position = new Vector3(GetComponent<Transform>().position.x, GetComponent<Transform>().position.y, 0);

            if (myAnim3 == null || myAnim3.IsPlaying() == false || myAnim3Rotate == null || myAnim3Rotate.IsPlaying() == false)
            {
                myAnim3 = clone3.transform.DOJump(brickfragEndValue2, 7f, 1, 1.5f, false);
                myAnim3Rotate = clone3.transform.DORotate(brickFragRotate2, 3f, RotateMode.FastBeyond360);
            }
            // Boom, Kill and RunFast hits set CheckE00 beforehand, so the brick is removed after
            // 0.01 s. A player hit through check_brickfrag clears it, which gives 0.1 s.
            if (CheckE00 == true)
            {
                Destroy(this.gameObject, 0.01f);
            }
            else
            {
                Destroy(this.gameObject, 0.1f);
            }
        }
        i++;
    }

    void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.tag == "Boom")
        {
            CheckE00 = true;
            this.BrickFragJump();
        }
        if (collider.tag == "Kill")
        {
            CheckE00 = true;
            this.BrickFragJump();
        }
        if (collider.tag == "BomBoss")
        {
            // Here CheckE00 is set after the call, so this hit uses whatever delay the previous
            // CheckE00 value chose.
            this.BrickFragJump();
            CheckE00 = true;
        }
    }

    public void OnBecameVisible()
    {
        this.enabled = true;
        GetComponent<tk2dSprite>().enabled = true;

    }
    /// <summary>
    /// Off-screen, the per-frame Update stops and the tk2d sprite is hidden; OnBecameVisible turns
    /// both back on.
    /// </summary>
    public void OnBecameInvisible()
    {
        this.enabled = false;
        GetComponent<tk2dSprite>().enabled = false;
    }
}
