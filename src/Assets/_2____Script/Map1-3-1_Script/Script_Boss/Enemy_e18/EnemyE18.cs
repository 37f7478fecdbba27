/*
 * Drives an enemy through idle, attack, frozen and two death states, all held as flags in an
 * EnemyE18State. Each frame Update runs the two death handlers, casts three short rays, then lets
 * Check play the animation for the current flags and move the body. Coroutines advance the states
 * on timers: idle turns to attack after 0.4 s, frozen turns back to idle after 6 s, and the object
 * is removed 1 s after a death. Projectile and kill-zone triggers and the stompable component set
 * the flags, while SetHold and FixedUpdate let an outside caller throw the enemy.
 */
using UnityEngine;
using System.Collections;

public class EnemyE18 : MonoBehaviour 
{
	public float Speed = 2f;
	/// <summary>
	/// Reach of each probe ray in CheckRayCast; any LayerMask collider this close destroys an
	/// unfrozen enemy.
	/// </summary>
	private float RayLength = 0.5f;
	public LayerMask LayerMask;
	/// <summary>
	/// Lets a stomp register only once, because it is cleared on the first stompable hit.
	/// </summary>
	private bool check = true;
	public EnemyE18State EnemyState { get; protected set; }
	private bool idle;
	private bool attack;
	public AISimpleWalk aiSimpleWalk;
	public int PointsToAdd = 50;
	public ControllerEnemy _controller;
	public Stompable2 stompable;
	private bool checkIce;
	public GameObject CubeIce;
	public GameObject ground;
    private Transform player;
    private GameObject cloneIce;
    private RaycastHit2D rayCheckRight;
    private RaycastHit2D rayCheckLeft;
    private RaycastHit2D rayCheckDown;
    private bool checkParent;

    public AudioClip EnemyStomp;
    private bool hold;
    private bool checkHoldDown;
    /// <summary>
    /// Multiplies SpeedDie.x in Die; it stays 1 in this class, so the x speed is kept as set.
    /// </summary>
    private float direction = 1f;
    public Vector2 SpeedDie;
    public GameObject textPoint;
    /// <summary>
    /// Guard the one-time score award, since the death flags stay set for many frames.
    /// </summary>
    private bool checkDie1 = false;
    private bool checkDie2 = false;
	// Use this for initialization
	void Start () 
	{
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		if( player == null)
		{
			Debug.LogError("Couldn't find an object with tag 'Player'");
			return;
		}
		this.player = player.transform;
		EnemyState = new EnemyE18State();
        // The enemy starts with no gravity and a kinematic body until a death or a throw calls
        // TurnOnGravity.
        TurnOffGravity();
		this.EnemyState.Idle = true;

	}
	
	// Update is called once per frame
	void Update () 
	{
		// The death handlers run before Check so their layer, score and gravity changes are in
		// place when Check sees the death flags and returns early.
		Die();
	    Die2();
		CheckRayCast();
		Check();
		// Frozen enemies get layer 10 and setTeen(false); dying ones keep the layer 0 set by Die
		// or Die2; all others return to layer 12 with setTeen(true).
		if (EnemyState.Frozen == true) {
			gameObject.layer = 10;
			stompable.setTeen(false);
		} else if(EnemyState.Die1 || EnemyState.Die2 ) {

		} else{
			stompable.setTeen(true);
			gameObject.layer = 12;
		}
		if (EnemyState.Frozen) {

			// Until something parents the frozen enemy, the ground object is shown and gravity
			// kept off; once it has a parent the ground is hidden and the walker stops avoiding
			// ledges and checking the player's range.
			if (checkParent == false) {
				ground.SetActive (true);
				TurnOffGravity ();
			}
			if (gameObject.transform.parent != null) {
				ground.SetActive (false);
				checkParent = true;
				aiSimpleWalk.AvoidFalling = false;
				aiSimpleWalk.CheckRangerPlayer = false;
			}
		} else {
			ground.SetActive (false);
		}
	}
	
	void Check()
	{
	    if (stompable.hit && check)
	    {
	        check = false;
	        EnemyState.Die2 = true;
            if (EnemyStomp != null) {
                PersistentSingleton<SoundsManager>.Instance.PlaySound(EnemyStomp, transform.position);
            }
	    }
		// Dying overrides every other state: the body is uprighted, falls under gravity and plays
		// Die, and the return skips the ray check so nearby colliders cannot destroy it before
		// WaitForDie2.
		if (EnemyState.Die1 || EnemyState.Die2) {
            this.transform.rotation = Quaternion.Euler(0, 0, 0);
			TurnOnGravity ();
           this.GetComponentInChildren<tk2dSpriteAnimator>().Play("Die");
			return;
		}
		else if (EnemyState.Frozen) {
			this.transform.rotation = Quaternion.Euler(0,0,0);
			GetComponentInChildren<tk2dSpriteAnimator>().Play("Frozen");
			stompable.setTeen(false);
			EnemyState.Attack = false;
			EnemyState.Idle = false;
			aiSimpleWalk.SetSpeedRun (0);
			GetComponent<Rigidbody2D>().velocity = new Vector3 (0, 0, 0);
			// checkIce allows one ice cube and one six-second thaw timer per freeze; entering Idle
			// clears it for the next freeze.
			if (checkIce == false)
			{
				Invoke("Ice",0);
				checkIce = true;
				StartCoroutine ("WaitForFrozen");
			}
		}
		// WaitForIdle is started again every frame Idle holds, until the first one clears Idle 0.4
		// s later and switches to Attack.
		if (EnemyState.Idle == true) {
			this.transform.rotation = Quaternion.Euler(0,0,0);
			this.GetComponentInChildren<tk2dSpriteAnimator>().Play("Idle");
            checkIce = false;
			StartCoroutine ("WaitForIdle");
		}
		if (EnemyState.Attack == true) {
			// Attack turns the sprite 270 degrees and drives it along +x at Speed each frame.
			this.transform.rotation = Quaternion.Euler(0, 0, 270);
			GetComponentInChildren<tk2dSpriteAnimator>().Play("Attack");
			GetComponent<Rigidbody2D>().velocity = new Vector3(Speed, 0, 0);
		}
		// A hit in any of the three directions destroys an unfrozen enemy at once; a frozen one
		// survives contact.
		if (rayCheckDown || rayCheckLeft || rayCheckRight)
		{
			if (!EnemyState.Frozen)
				Destroy(this.gameObject);
		}
	}
	IEnumerator WaitForIdle()
	{
		yield return new WaitForSeconds(0.4f);
		EnemyState.Idle = false;

        EnemyState.Attack = true;
	}
	IEnumerator WaitForFrozen()
	{
		yield return new WaitForSeconds(6f);
		// Thawing detaches it from whatever held it, restores the Enemy tag, removes the ice cube
		// and goes back to Idle, which leads to Attack again.
		gameObject.transform.SetParent(null);
		gameObject.tag = "Enemy";
		EnemyState.Frozen = false;
		EnemyState.Idle = true;
		DestroyObject (cloneIce);
		stompable.setTeen(true);
	}
	public void Ice()
	{
		Vector3 a = transform.position;
		cloneIce = Instantiate(CubeIce, a, Quaternion.identity) as GameObject;
        Vector3 poIce = new Vector3(transform.position.x, transform.position.y, transform.position.z);
		// The cube is parented to the enemy so it moves with it while frozen.
		cloneIce.transform.SetParent(transform);
        cloneIce.transform.position = poIce;
	}
	void TurnOffGravity()
	{
        GetComponent<Rigidbody2D>().gravityScale = 0f;
        this._controller.Gravity = 0f;
		GetComponent<Rigidbody2D>().isKinematic = true;
	}
	
	void TurnOnGravity()
	{
        GetComponent<Rigidbody2D>().gravityScale = 1f;
        // The controller gets its own gravity value alongside the rigidbody's scale of 1.
        this._controller.Gravity = -150;
		GetComponent<Rigidbody2D>().isKinematic = false;
	}

    private void FixedUpdate()
    {
        // Throw force is 100 times the player's x scale sideways, so its sign follows the player's
        // facing, plus 300 up; for scale -1 that is (-100, 300).
        Vector2 force = new Vector2(100 * player.transform.localScale.x, 300);
        // The force is applied once per SetHold(true); the enemy is then destroyed on the first
        // physics step its controller reports it grounded.
        if (hold)
        {
            TurnOnGravity();
            GetComponent<Rigidbody2D>().AddForce(force);
            hold = false;
            checkHoldDown = true; 
        }
        if (checkHoldDown && _controller.State.IsGrounded)
        {
            Destroy(gameObject); 
        }
     }
    public void SetHold(bool bom)
    {
        this.hold = bom;
    }
    void Die()
    {
        if (EnemyState.Die1){
            gameObject.layer = 0;
            if (checkDie1 == false)
            {
                checkDie1 = true;
                // Die1 pays the fixed PointsToAdd and spawns a floating score text at the enemy.
                PersistentSingleton<GameManager>.Instance.AddPoints(PointsToAdd);
                textPoint.GetComponent<MoveText>().SetText(PointsToAdd);
                GameObject clonePoint = Instantiate(textPoint, transform.position, Quaternion.identity) as GameObject;
            }
            checkIce = false;
			EnemyState.Idle = false;
			TurnOnGravity();
			
			float ValueDie = SpeedDie.x * direction;
			SpeedDie = new Vector2(ValueDie, SpeedDie.y);
			aiSimpleWalk.SetSpeedJump(SpeedDie);
			
			// Restarted each frame, but the first WaitForDie2 to finish destroys the object after
			// 1 s.
			StartCoroutine("WaitForDie2");                   
        }
    }
    void Die2()
    {
        if(EnemyState.Die2)
        {
            gameObject.layer = 0;
            if (checkDie2==false)
            {
                checkDie2 = true;
                // Stomp kills pay double the current chain value and then double it: with
                // PointDemEnemy at 100 this awards 200 and leaves 200, so the next stomp awards
                // 400.
                PersistentSingleton<GameManager>.Instance.AddPoints(PersistentSingleton<GameManager>.Instance.PointDemEnemy * 2);
                textPoint.GetComponent<MoveText>().SetText(PersistentSingleton<GameManager>.Instance.PointDemEnemy * 2);
                // The score text appears 0.8 units above the enemy.
                Vector3 poPoint = new Vector3(transform.position.x, transform.position.y + 0.8f, transform.position.z); ;
                GameObject clonePoint = Instantiate(textPoint, poPoint, Quaternion.identity) as GameObject;
                PersistentSingleton<GameManager>.Instance.demEnemy++;
                PersistentSingleton<GameManager>.Instance.PointDemEnemy *= 2;
            }
            GetComponent<Rigidbody2D>().velocity= new Vector3(0, 0);
            aiSimpleWalk.SetSpeedRun(0);
            stompable.setTeen(false);
            TurnOnGravity();
            StartCoroutine("WaitForDie2");
        }
    }
    IEnumerator WaitForDie2()
    {
        yield return new WaitForSeconds(1f);
        Destroy(this.gameObject);
    }
	public void OnTriggerEnter2D(Collider2D collider2D)
	{
	    // Fire projectiles set Die1; ice ones set Frozen only if not already frozen; Kill and
	    // BrickUp triggers set Die1 directly.
	    if (collider2D.tag == "ProjectileMain")
	    {
            if (collider2D.gameObject.GetComponent<ProjectileB>().NameProjectile == "Fire")
            {
                EnemyState.Die1 = true;
            }
            if (collider2D.gameObject.GetComponent<ProjectileB>().NameProjectile == "Ice" && !EnemyState.Frozen)
            {
                EnemyState.Frozen = true;
            }
	    }
	    if (collider2D.tag == "Kill" || collider2D.tag == "BrickUp")
	        EnemyState.Die1 = true;
	}
	
	
	public void CheckRayCast()
	{
		// Rays start at the enemy's pivot, so they detect colliders within RayLength of it.
		Vector2 rayOriginPoint = new Vector2(transform.position.x, transform.position.y);
		rayCheckRight =  CorgiRayCast(rayOriginPoint, Vector2.right ,  RayLength,  LayerMask, true, Color.yellow); 
		rayCheckLeft =  CorgiRayCast(rayOriginPoint, Vector2.left ,  RayLength,  LayerMask, true, Color.yellow); 
		rayCheckDown =  CorgiRayCast(rayOriginPoint, Vector2.down ,  RayLength,  LayerMask, true, Color.red);
	}
	
	public static RaycastHit2D CorgiRayCast(Vector2 rayOriginPoint, Vector2 rayDirection, float rayDistance, LayerMask mask, bool debug, Color color)
	{
		// Draws the ray in the scene view as well as casting it; the returned hit converts to true
		// when a collider was struck.
		Debug.DrawRay (rayOriginPoint, rayDirection * rayDistance, color);
		return Physics2D.Raycast (rayOriginPoint, rayDirection, rayDistance, mask);
	}
}
