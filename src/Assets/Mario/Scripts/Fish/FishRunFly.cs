/*
 * Runs a fish enemy as a set of public bool flags that Update checks in a fixed order each frame.
 * It patrols within DistanceRunX of its start x. Once the player is within DistanceWithPlayer
 * horizontally, it jumps toward them with a DOTween DOJump that lands below its start height, then
 * swims back up and resumes patrolling. Trigger hits set startDie or FishFrozen; a freeze pauses
 * the tween and attaches an ice cube for six seconds, then ReturnIdle brings the fish back to its
 * start height.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class FishRunFly : MonoBehaviour {

	private Sequence myAnim;
	private tk2dSpriteAnimator animator;
	private float startPositionX;
	private float startPositionY;
	public float DistanceRunX;
	public float DistanceWithPlayer;
	public float DistanceJumpX;
	public Vector2 speedRun;
	public Vector2 speedUpDownAfterFrozen;
	public bool startRun;
	public bool startJump;
	public bool startReturnIdle;
	public bool fishSwingUp;
	public bool DelayJump;
	public bool FishFrozen;
	public bool FishCubeIce;
	/// <summary>
	/// Set while a jump is scheduled or in the air, and cleared when the fish drops below its start
	/// height, so only one jump is queued per approach.
	/// </summary>
	public bool checkFishJump;
	public bool startDie;
	public bool Die;
	public GameObject Mainchar;
	public GameObject CubeIce;
	private Vector2 endValue;
	public Vector2 speedSwingUp;
	public float JumpPower;
	public float TimeDuration;
	public float timeDelay;
	public float distanceCubeIce;
	private float positionFrozenY;
	private Vector2 speed;
	private GameObject CloneIce;
	private bool checkEnemyE00;
	private bool checkSoundDie;
	public AudioClip soundDie;

	private void Start () {
		animator = GetComponent<tk2dSpriteAnimator> ();
		Mainchar = GameObject.FindGameObjectWithTag ("Player");
		startPositionX = transform.position.x;
		startPositionY = transform.position.y;
		speed = new Vector2 (- Mathf.Abs (speedRun.x), speedRun.y);
	}

	private void Update () {

		// Recomputed every frame from the current x, so the jump invoked 0.1 s later uses the
		// position at that moment. For example, start y 0, x 5 and DistanceJumpX 3 give (8, -1);
		// landing one unit low trips the swim-up check below.
		endValue = new Vector2(transform.position.x + DistanceJumpX, startPositionY - 1.0f);

		if(startRun)
		{
			FishRun();
		}

		// Runs in any state; DelayJump stays true after firing, so the jump is requested once
		// until WaitForDelayJump clears it.
		if(Mathf.Abs(Mainchar.transform.position.x - transform.position.x) <= DistanceWithPlayer && !DelayJump)
		{
			DelayJump = true;
			startRun = false;
			startJump = true;
		}

		// No jump starts while one is already queued, while rising back up, after death or while
		// iced.
		if(startJump && !checkFishJump && !fishSwingUp && !Die && !FishCubeIce) 
		{
			if(Mainchar.transform.position.x >= transform.position.x)
			{
				DistanceJumpX = Mathf.Abs(DistanceJumpX);
				transform.localScale = new Vector3(-1,1,1);
			}
			
			if(Mainchar.transform.position.x < transform.position.x)
			{
				DistanceJumpX = -Mathf.Abs(DistanceJumpX);
				transform.localScale = new Vector3(1,1,1);
			}
			
			checkFishJump = true;
			Invoke ("FishJump", 0.1f);
			startJump = false;
		}

		// Sinking 0.1 below the start height ends the jump phase and begins the swim back up.
		if(this.transform.position.y <= startPositionY - 0.1f && !Die)
		{
			fishSwingUp = true;
			checkFishJump = false;
		}

		if(fishSwingUp)
		{
			FishSwingUp();
		}

		if(FishFrozen && !FishCubeIce)
		{
		    fishFrozen();
		}

		if(startDie && !FishFrozen)
		{
			fishDie();
		}

		if (startReturnIdle) {
			ReturnIdle();
		}
	}


	public void FishRun()
	{
		// Turns around at DistanceRunX either side of the start x; start 10 and DistanceRunX 2
		// reverse at 12 and at 8. Rightward movement uses scale x of -1, as the jump facing does.
		if(transform.position.x - startPositionX >= DistanceRunX)
		{
			speed = new Vector2 (- Mathf.Abs (speedRun.x), speedRun.y);
			transform.localScale = new Vector3(1,1,1);
		}
		
		if(startPositionX - transform.position.x >= DistanceRunX)
		{
			speed = new Vector2 (Mathf.Abs (speedRun.x), speedRun.y);
			transform.localScale = new Vector3(-1,1,1);
		}
		
		transform.Translate(speed * Time.deltaTime);
	}

	public void FishJump()
	{
		// Starts a tween only when the previous one is not playing: one jump of peak JumpPower to
		// endValue over TimeDuration seconds, played once after 0.05 s and killed on completion.
		if(myAnim == null || !myAnim.IsPlaying())
		{
			myAnim = transform.DOJump(endValue, JumpPower, 1, TimeDuration, false)
				.SetLoops(1, LoopType.Yoyo)			 
					.SetDelay(0.05f)
						.SetAutoKill(true).Play();
		}
	}

	public void FishSwingUp()
	{
		if(this.transform.position.y <= startPositionY)
		{
		this.transform.Translate(speedSwingUp * Time.deltaTime);
		}
		
		else{
			this.transform.Translate(Vector2.zero);
		}
		
		if(this.transform.position.y >= startPositionY)
		{
			fishSwingUp = false;
			startRun = true;
		}
		
		// Runs every frame of the swim-up, so a new WaitForDelayJump starts each frame; the first
		// to finish clears DelayJump.
		StartCoroutine("WaitForDelayJump");
	}

	public void fishFrozen()
	{
		animator.Play("Frozen");
		// Pausing the tween holds the fish where it was hit. The collider is off so no triggers
		// land while iced, and WaitForFrozen restores it after six seconds, the same lifetime Ice
		// gives the cube.
		myAnim.Pause ();
		FishCubeIce = true;
		FishFrozen = false;
		Ice ();
		StartCoroutine ("WaitForFrozen");
		this.GetComponent<BoxCollider2D>().enabled = false;
		startJump = false;
		startRun = false;
		fishSwingUp = false;
		checkFishJump = false;
	}

	public void fishDie()
	{
		animator.Play("Die");
		myAnim.Pause ();
		// Turning off kinematic hands the fish to physics so it falls. Die stops the jump and
		// swim-up checks in Update, and the object is destroyed two seconds later.
		this.GetComponent<Rigidbody2D> ().isKinematic = false;
		this.GetComponent<BoxCollider2D>().enabled = false;
		startDie = false;
		startRun = false;
		startJump = false;
		startReturnIdle = false;
		FishFrozen = false;
		fishSwingUp = false;
		Die = true;
		// checkSoundDie keeps the death sound to one play even if fishDie runs again before
		// destruction.
		if (!checkSoundDie) {
			checkSoundDie = true;
			if(soundDie != null)
			{
				PersistentSingleton<SoundsManager>.Instance.PlaySound(soundDie,transform.position);
			}
		}

		Destroy (this.gameObject, 2.0f);
	}

	public void Ice()
	{
		Vector3 createPos = transform.position;
		// The cube is rotated 90 degrees about z, parented so it follows the fish, raised by
		// distanceCubeIce and destroyed after six seconds.
		CloneIce = Instantiate(this.CubeIce ,createPos,Quaternion.Euler(0,0,90)) as GameObject;
		Vector3 createPosIce = new Vector3 (transform.position.x, transform.position.y + distanceCubeIce, transform.position.z);
		CloneIce.transform.SetParent (this.transform);
		CloneIce.transform.position = createPosIce;
		DestroyObject (CloneIce, 6.0f);
	}

	/// <summary>
	/// Called every frame while startReturnIdle is set; it restores the idle animation and collider
	/// and moves the fish back toward its start height.
	/// </summary>
	public void ReturnIdle()
	{
		animator.Play("Idle");
		this.GetComponent<BoxCollider2D>().enabled = true;

		if(this.transform.position.y <= startPositionY)
		{
			Vector2 speedUp = new Vector2(speedUpDownAfterFrozen.x, Mathf.Abs(speedUpDownAfterFrozen.y));	
			this.transform.Translate(speedUp * Time.deltaTime);
		}

		// positionFrozenY picks the branch: a fish that thawed above the start sinks, one below
		// rises. Each branch ends within 0.1 units of startPositionY by resuming the patrol and
		// re-arming the jump after timeDelay.
		if(positionFrozenY >= startPositionY)
		{
			if(this.transform.position.y >= startPositionY)
			{
				Vector2 speedUp = new Vector2(speedUpDownAfterFrozen.x, -Mathf.Abs(speedUpDownAfterFrozen.y));	
				this.transform.Translate(speedUp * Time.deltaTime);
			}
			
			
			if(Mathf.Abs(this.transform.position.y - startPositionY) <= 0.1f)
			{
				this.transform.Translate(Vector2.zero);
				startRun = true;
				startReturnIdle = false;
				StartCoroutine("WaitForDelayJump");
			}
		}

		if(positionFrozenY <= startPositionY)
		{
			if(this.transform.position.y <= startPositionY)
			{
				Vector2 speedUp = new Vector2(speedUpDownAfterFrozen.x, Mathf.Abs(speedUpDownAfterFrozen.y));	
				this.transform.Translate(speedUp * Time.deltaTime);
			}
			
			
			if(Mathf.Abs(this.transform.position.y - startPositionY) <= 0.1f)
			{
				this.transform.Translate(Vector2.zero);
				startRun = true;
				startReturnIdle = false;
				StartCoroutine("WaitForDelayJump");
			}
		}
	}

	private void OnTriggerEnter2D(Collider2D collider) 
    {
		if(collider.tag == "KillAll")
		{
			startDie = true;
		}

		if(collider.tag == "ProjectileMain")
		{
			// Projectile colliders are expected to carry ProjectileB; Fire kills, while Ice
			// freezes unless the fish is already in its ice cube.
			if(collider.gameObject.GetComponent<ProjectileB>().NameProjectile == "Fire")
			{
				startDie = true;
			}

			if(collider.gameObject.GetComponent<ProjectileB>().NameProjectile == "Ice" && !FishCubeIce)
			{
				FishFrozen = true;
				startJump = false;
				startRun = false;
				fishSwingUp = false;
			}

		}

		if(collider.tag == "Kill")
		{
			startDie = true;
		}

		if(collider.tag == "Enemy")
		{
			// checkEnemyE00 limits this fast-running EnemyE00 check to one hit; the frozen
			// EnemyE00 check further down has no such guard.
			if(collider.gameObject.GetComponent<EnemyE00>() != null && !checkEnemyE00)
			{
				if(collider.gameObject.GetComponent<EnemyE00>().EnemyState.RunFast)
				{
					checkEnemyE00 = true;
					startDie = true;
				}
			}

			if(collider.gameObject.GetComponent<Enemy1>() != null)
			{
				if(collider.gameObject.GetComponent<Enemy1>().EnemyState.RunFast)
				{    
					startDie = true;
				}
			}

			if(collider.gameObject.GetComponent<Enemy1>() != null)
			{
				if(collider.gameObject.GetComponent<Enemy1>().EnemyState.Spin)
				{    
					startDie = true;
				}
			}

			if(collider.gameObject.GetComponent<EnemyE01>() != null)
			{
				if(collider.gameObject.GetComponent<EnemyE01>().EnemyState.Spin)
				{    
					startDie = true;
				}
			}

			if(collider.gameObject.GetComponent<EnemyE16>() != null)
			{
				if(collider.gameObject.GetComponent<EnemyE16>().EnemyState.Spin)
				{    
					startDie = true;
				}
			}

			if(collider.gameObject.GetComponent<Enemy1>() != null)
			{
				if(collider.gameObject.GetComponent<Enemy1>().EnemyState.Frozen)
				{    
					startDie = true;
				}
			}
			
			if(collider.gameObject.GetComponent<EnemyE00>() != null)
			{
				if(collider.gameObject.GetComponent<EnemyE00>().EnemyState.Frozen)
				{    
					startDie = true;
				}
			}
			
			if(collider.gameObject.GetComponent<EnemyE01>() != null)
			{
				if(collider.gameObject.GetComponent<EnemyE01>().EnemyState.Frozen)
				{    
					startDie = true;
				}
			}

			if(collider.gameObject.GetComponent<EnemyE02>() != null)
			{
				if(collider.gameObject.GetComponent<EnemyE02>().EnemyState.Frozen)
				{    
					startDie = true;
				}
			}
			
			if(collider.gameObject.GetComponent<EnemyE04>() != null)
			{
				if(collider.gameObject.GetComponent<EnemyE04>().EnemyState.Frozen)
				{    
					startDie = true;
				}
			}
			
			if(collider.gameObject.GetComponent<EnemyE06>() != null)
			{
				if(collider.gameObject.GetComponent<EnemyE06>().EnemyState.Frozen)
				{    
					startDie = true;
				}
			}
			
			if(collider.gameObject.GetComponent<EnemyE07>() != null)
			{
				if(collider.gameObject.GetComponent<EnemyE07>().EnemyState.Frozen)
				{    
					startDie = true;
				}
			}
			
			if(collider.gameObject.GetComponent<EnemyE07B>() != null)
			{
				if(collider.gameObject.GetComponent<EnemyE07B>().EnemyState.Frozen)
				{    
					startDie = true;
				}
			}
			
			if(collider.gameObject.GetComponent<EnemyE10>() != null)
			{
				if(collider.gameObject.GetComponent<EnemyE10>().EnemyState.Frozen)
				{    
					startDie = true;
				}
			}
			
			if(collider.gameObject.GetComponent<EnemyE11>() != null)
			{
				if(collider.gameObject.GetComponent<EnemyE11>().EnemyState.Frozen)
				{    
					startDie = true;
				}
			}
			
			if(collider.gameObject.GetComponent<EnemyE12>() != null)
			{
				if(collider.gameObject.GetComponent<EnemyE12>().EnemyState.Frozen)
				{    
					startDie = true;
				}
			}
			
			if(collider.gameObject.GetComponent<EnemyE15>() != null)
			{
				if(collider.gameObject.GetComponent<EnemyE15>().EnemyState.Frozen)
				{    
					startDie = true;
				}
			}
			
			if(collider.gameObject.GetComponent<EnemyE16>() != null)
			{
				if(collider.gameObject.GetComponent<EnemyE16>().EnemyState.Frozen)
				{    
					startDie = true;
				}
			}
			
			if(collider.gameObject.GetComponent<EnemyE13>() != null)
			{
				if(collider.gameObject.GetComponent<EnemyE13>().EnemyState.Frozen)
				{    
					startDie = true;
				}
			}
			
			if(collider.gameObject.GetComponent<EnemyE14>() != null)
			{
				if(collider.gameObject.GetComponent<EnemyE14>().EnemyState.Frozen)
				{    
					startDie = true;
				}
			}
		}
	}

	IEnumerator WaitForDelayJump()
	{
		yield return new WaitForSeconds(timeDelay);
		DelayJump = false;
	}

	IEnumerator WaitForFrozen()
	{
		// Recording positionFrozenY here lets ReturnIdle pick its direction.
		yield return new WaitForSeconds(6.0f);
		FishCubeIce = false;
		startReturnIdle = true;
		positionFrozenY = transform.position.y;
	}

	public void OnBecameVisible () {
		this.enabled = true;
		GetComponent<tk2dSpriteAnimator> ().enabled = true;
		GetComponent<tk2dSprite> ().enabled = true;
	}

	public void  OnBecameInvisible () {
		// Pauses only at or above the start height, so a fish below it, mid-jump or thawing, keeps
		// updating off screen and can get back up.
		if(transform.position.y >= startPositionY)
		{
			this.enabled = false;
			GetComponent<tk2dSpriteAnimator> ().enabled = false;
			GetComponent<tk2dSprite> ().enabled = false;
		}
	}
}
