/*
 * Drives a walking enemy that keeps running at speed until fire, a kill contact, a stomp or ice
 * changes it. Each frame Run picks one branch and checks freezing first, so while the body is
 * frozen any kill waits, and the six-second thaw itself marks the body dead. Death only adds
 * downward gravity and a one-time reward; the object is removed only by the distance check in
 * Update once it strays far from the player.
 */
using UnityEngine;
using System.Collections;

public class FireBodyB01 : MonoBehaviour 
{
    public AISimpleWalk aiSimpleWalk;
    public ControllerEnemy _controller;
    public StompableBig stompable;
    public float speed = 0;

    private RaycastHit2D rayRight;
    private RaycastHit2D rayLeft;
    private RaycastHit2D raydown;
    public float RayLength = 0;
    public LayerMask LayerMask= 0;
    private Transform player;
    public GameObject IceCube;
    public GameObject ground;
    private float ranger = 10;
    private bool checkDie1;
    public GameObject textPoint;
    public int PointsToAdd = 50;
    private GameObject cloneIce;
    private bool checkDie2 = false;
    private bool checkDie;
    private bool frozen;
    private bool checkfrozen = false;
    void Start()
    {
        // Zero gravity keeps the body where it was placed until it dies, when Run sets gravity to
        // -15.
        _controller.Gravity = 0;
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        if (player == null)
        {
            Debug.LogError("Couldn't find an object with tag 'Player'");
            return;
        }
        this.player = player.transform;
    }

    // Update is called once per frame
    void Update()
    {
        Run();
        // Anything more than 15 units away sideways or 8 units vertically is destroyed, which is
        // also how a falling dead body goes away.
        if (Mathf.Abs(player.transform.position.x - transform.position.x) > 15 ||
            Mathf.Abs(transform.position.y - player.transform.position.y) > 8)
           Destroy(gameObject); 
        if (frozen)
            ground.SetActive(true);
        else
            ground.SetActive(false);
    }
    void Run()
    {
        // The frozen branch comes before the death branch, so kills take effect only after
        // WaitForFrozen clears frozen.
        if (stompable.hit == false && checkDie == false && frozen==false)
        {
            stompable.setTeen(true);
            aiSimpleWalk.SetSpeedRun(speed);
        }
        else if (frozen)
        {
            stompable.setTeen(false);
            aiSimpleWalk.SetSpeedRun(0);
            gameObject.tag = "Untagged";
            gameObject.layer = 0;
            // checkfrozen latches so that only one ice cube and one thaw timer are created;
            // nothing here clears it, so the body freezes only once.
            if (checkfrozen==false)
            {                
                checkfrozen = true;
                Invoke("Ice", 0);
                StartCoroutine("WaitForFrozen");
            }       
        }
        else if (checkDie == true || stompable.hit == true)
        {
            _controller.Gravity = -15;
            // A kill takes precedence over a stomp, and checkDie1 and checkDie2 each limit their
            // reward and score text to one payout.
            if (checkDie==true)
            {
                if (checkDie1 == false)
                {
                    checkDie1 = true;
                    PersistentSingleton<GameManager>.Instance.AddPoints(PointsToAdd);
                    textPoint.GetComponent<MoveText>().SetText(PointsToAdd);
                    Vector3 goPoint= new Vector3(transform.position.x, transform.position.y, transform.position.z);
                    GameObject clonePoint = Instantiate(textPoint, goPoint, Quaternion.identity) as GameObject;
                    gameObject.tag = "Untagged";
                    gameObject.layer = 0;
                }
                   
            }
            else
            {
                if (stompable.hit == true && checkDie2 == false)
                {
                    checkDie2 = true;
                    // Pays twice the shared combo value and then doubles it: with PointDemEnemy 50
                    // this stomp pays 100 and the next stomp pays 200.
                    PersistentSingleton<GameManager>.Instance.AddPoints(PersistentSingleton<GameManager>.Instance.PointDemEnemy*2);
                    textPoint.GetComponent<MoveText>().SetText(PersistentSingleton<GameManager>.Instance.PointDemEnemy*2);
                    Vector3 poPoint = new Vector3(transform.position.x, transform.position.y + 0.8f, transform.position.z); ;
                    GameObject clonePoint = Instantiate(textPoint, poPoint, Quaternion.identity) as GameObject;
                    PersistentSingleton<GameManager>.Instance.demEnemy++;
                    PersistentSingleton<GameManager>.Instance.PointDemEnemy *=2;
                }                   
            }
        }
    }
    void Ice()
    {
        Vector3 a = new Vector3(transform.position.x, transform.position.y, transform.position.z);
        cloneIce = Instantiate(IceCube, a, Quaternion.identity) as GameObject;
        cloneIce.transform.SetParent(transform);
        cloneIce.transform.position=new Vector3(transform.position.x, transform.position.y + 0.4f, transform.position.z);
    }
    /// <summary>
    /// After six seconds the freeze ends in death rather than a return to walking, and the ice cube
    /// is removed if it still exists.
    /// </summary>
    IEnumerator WaitForFrozen()
    {
        yield return new WaitForSeconds(6f);
        frozen = false;
        checkDie = true;
        if (cloneIce != null)
            Destroy(cloneIce, 0);
        
    }
    void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.tag == "Kill")
            checkDie = true;
        if (collider.tag == "ProjectileMain")
        {
            if (collider.gameObject.GetComponent<ProjectileB>().NameProjectile == "Fire")
            {
                checkDie = true;
            }
            // Ice can freeze even a body already marked dead, since Run checks frozen before
            // checkDie.
            if (collider.gameObject.GetComponent<ProjectileB>().NameProjectile == "Ice")
            {
                frozen = true;
            }
        }
        if (collider.tag == "Kill")
            checkDie = true;

    }
}
