/*
 * Drives a boss through a cycle of steps chosen each frame by public bool flags. BO2Gear, this
 * class's own steps, or a timer set a flag; Update runs that step, and the step clears its own
 * flag and sets the next one. The usual path is CoverUp, then Attack (a sweep around
 * startPosition), Idle, Hold, and CoverDown two seconds later unless a hit lands first. After
 * that, BossStartRunBack hands movement back to BO2Gear. Hits are counted on checkplayerjump.i:
 * each hit sends the boss back to startPosition through BossIsAttacked, and a count of five or
 * more switches to BossDie.
 */
using UnityEngine;
using System.Collections;

public class BO2Attack : MonoBehaviour {
	public Vector2 speed;
	public float LengthTransfer;
	private float startPosition;
	public float speedStart;
	public bool checkStart;
	public bool checkPosition;
	public bool BossStartCoverUp;
	public bool BossStartIdle;
	public bool BossStartAttack;
	public bool BossStartCoverDown;
	public bool BossStartDie;
	public bool BossStartHold;
	public Transform Mainchar;
	tk2dSpriteAnimator animator;
	public bool checkSide;
	public BO2Gear BossController;
	public BO2Platform bo2platform;
	public checkPlayerJump checkplayerjump;
	public GameObject InsBossDie;
	public GameObject effectBoss2Hold;
	public bool bossIsAttacked;
	public Vector2 speedBackAfterHit;
	private float speedBack;
	private Vector2 positionBossDie;
	public bool CheckInsBossDie;
	public bool checkBossAttack;
	public bool checkFlyPlayerCollider;
	GameObject BossHold;
	int i;

	void Start () {
		startPosition = transform.position.x;
		speedStart = speed.x;
		animator = GetComponent<tk2dSpriteAnimator>();
		speedBack = speedBackAfterHit.x;
		GameObject playerObj = GameObject.FindGameObjectWithTag("Player");
		Mainchar = playerObj.transform;
	}
	void Update () {
		// Recomputed every frame as the boss position plus a random offset of up to 2.5 units on
		// each axis, so InstantiateBossDie always uses the latest value.
		positionBossDie = new Vector2 (transform.position.x + Random.Range (-2.5F, 2.5F) , transform.position.y + Random.Range (-2.5F, 2.5F));
		// Checked before the hit branch below, so the fifth counted hit raises i to 5 and the
		// switch to dying happens on the next frame.
		if (checkplayerjump.i >=5) {
			BossStartDie = true;
			BossStartAttack = false;
			BossStartIdle = false;
		}
		// Disabling the jump checker's collider and clearing isAttacked makes one contact count as
		// exactly one hit.
		if (checkplayerjump.isAttacked && checkplayerjump.i <= 5) {
			Debug.Log ("may chay may lan");
			bossIsAttacked = true;
			BossStartAttack = false;
			BossStartIdle = false;
			checkplayerjump.i++;
			checkplayerjump.GetComponent<BoxCollider2D>().enabled = false;
			checkplayerjump.isAttacked = false;
		}
		// Runs once per request from the platform and then clears it. When both x values are
		// equal, both tests pass and side ends at 1.
		if (bo2platform.startCheckSidePlayer) {
			if(GetComponent<Transform> ().position.x <= Mainchar.transform.position.x) {			
				BossController.side=-1;		
			}
			if(GetComponent<Transform> ().position.x >= Mainchar.transform.position.x) {
				BossController.side=1;		
			}
			bo2platform.startCheckSidePlayer=false;
		}
		// At equal x both tests pass, so checkSide ends true.
		if (GetComponent<Transform> ().position.x <= Mainchar.transform.position.x) {			
			checkSide=false;		
		}
		if (GetComponent<Transform> ().position.x >= Mainchar.transform.position.x) {
			checkSide=true;		
		}
		// BO2Gear sets checkPosition when it reaches the checkBoss trigger, so the x captured here
		// is the centre of the Attack sweep and the return point after a hit.
		if (checkPosition) {
			startPosition = GetComponent<Transform> ().position.x;
			checkPosition = false;
		}
		// CoverUp sets BossStartAttack, so Attack also runs in the same frame.
		if(BossStartCoverUp)
		{
			checkFlyPlayerCollider = true;

			CoverUp ();
		}
		if(BossStartIdle)
		{
			Idle ();
		}
		if(BossStartAttack)
		{
			checkplayerjump.CheckBoxCollider = true;

			Attack ();
		}
		if (BossStartCoverDown) 
		{
			checkFlyPlayerCollider = false;
			checkplayerjump.CheckBoxCollider = false;
			CoverDown ();
		}
		if (BossStartHold) 
		{
			Hold ();
		}
		if(bossIsAttacked)
		{
			BossIsAttacked ();
		}
		if(BossStartDie == true)
		{
			BossDie ();
		}
	}
	/// <summary>
	/// Spawns the hold effect one unit above the boss and snapshots the hit count into i. If a hit
	/// arrives during the two-second wait, the counts no longer match and WaitForCoverDown leaves
	/// the cover-down to the hit path.
	/// </summary>
	public void Hold()
	{
		BossHold = Instantiate(effectBoss2Hold) as GameObject;

		BossHold.transform.position = new Vector2(transform.position.x ,transform.position.y + 1f);
		i = checkplayerjump.i;
		animator.Play("Hit");
		GetComponent<BoxCollider2D>().enabled = false;
		GetComponent<EdgeCollider2D>().enabled = false;
		BossStartHold = false;
		StartCoroutine ("WaitForCoverDown");

	}
	/// <summary>
	/// Runs every frame while bossIsAttacked is set. It moves by speedBackAfterHit and then re-aims
	/// that speed toward startPosition. Example: startPosition 10 and x 12 give a speed of
	/// -|speedBack|. Once within 0.05 units of startPosition it stops and requests CoverDown. Layer
	/// 11 lasts until CoverDown restores 12.
	/// </summary>
	public void BossIsAttacked()
	{
		checkFlyPlayerCollider = false;

		Color initialColor = new Color32 (255, 255, 255, 255);	
		Color flickerColor = new Color32 (255, 61, 16, 139);
		float flickerSpeed = 0.1f;	

		StartCoroutine (Flicker (initialColor, flickerColor, flickerSpeed, 10));

		gameObject.layer = 11;

		animator.Play("Hit");
		transform.Translate(speedBackAfterHit * Time.deltaTime);

		if(startPosition > GetComponent<Transform>().position.x)
		{
			speedBackAfterHit = new Vector2(Mathf.Abs(speedBack),0);
		}
		if(startPosition < GetComponent<Transform>().position.x)
		{
			speedBackAfterHit = new Vector2(-Mathf.Abs(speedBack),0);
		}
		if(Mathf.Abs(startPosition - GetComponent<Transform>().position.x)<= 0.05f)
		{
			transform.Translate(Vector2.zero);
			bossIsAttacked = false;
			BossStartCoverDown = true;
		}
	}
	/// <summary>
	/// checkBossAttack, armed by CoverDown, restarts each cycle with a leftward sweep. Example with
	/// start 0 and LengthTransfer 3: the boss moves left to -3, turns right until +3, which arms
	/// checkStart, then moves left again; reaching 0 or less ends Attack and starts Idle.
	/// </summary>
	public void Attack () 
	{
		if (checkBossAttack) 
		{
			speed = new Vector2 (-Mathf.Abs (speedStart), 0);
			checkStart = false;
			checkBossAttack = false;
		}
		GetComponent<EdgeCollider2D>().offset = new Vector2(-0.94f, 0.24f);
		animator.Play("Attack");
		transform.Translate(speed * Time.deltaTime);

		if(startPosition - transform.position.x >= LengthTransfer)
		{
			speed = new Vector2(Mathf.Abs(speedStart),0);
		}
		if(transform.position.x - startPosition>= LengthTransfer)
		{
			speed = new Vector2(-Mathf.Abs(speedStart),0);
			checkStart = true;
		}
		if(transform.position.x - startPosition <= 0f && speed.x <= 0f && checkStart)
		{
			BossStartAttack = false;
			BossStartIdle = true;
			checkStart = false;
		}
	}
	/// <summary>
	/// Enlarges the box collider for the covered-up shape and immediately chains into Attack.
	/// </summary>
	public void CoverUp()
	{
		animator.Play("Cover Up");
		BossStartCoverUp = false;
		BossStartAttack = true;
		this.GetComponent<BoxCollider2D>().size = new Vector2 (1.43f, 0.21f);
		GetComponent<BoxCollider2D>().offset = new Vector2(0.0025f,-0.52f);
		GetComponent<EdgeCollider2D>().offset = new Vector2(-0.94f, 0.24f);
	}
	public void Idle()
	{
		animator.Play("Idle");
		BossStartHold = true;
		BossStartIdle = false;
	}
	/// <summary>
	/// Removes the hold effect, re-enables both colliders, restores layer 12, arms the next attack
	/// sweep, and one second later lets BO2Gear run back. It also shrinks the box collider back.
	/// </summary>
	public void CoverDown()
	{
		if (BossHold != null) {
			Destroy (BossHold);
		}
		GetComponent<BoxCollider2D>().enabled = true;
		GetComponent<EdgeCollider2D>().enabled = true;
		gameObject.layer = 12;
		animator.Play("Cover Down");
		BossStartCoverDown = false;
		checkBossAttack = true;
		Invoke ("BossStartRunBack", 1);
		this.GetComponent<BoxCollider2D>().size = new Vector2 (0.45f, 0.19f);
		GetComponent<BoxCollider2D>().offset = new Vector2(-0.56f,-0.53f);
		GetComponent<EdgeCollider2D>().offset = new Vector2(-0.92f, 0f);
	}
	/// <summary>
	/// Runs every frame while BossStartDie is set. The block under CheckInsBossDie runs only while
	/// that flag stays true, and WaitForBossDie clears it three seconds later.
	/// </summary>
	public void BossDie ()
	{
		animator.Play("Die");
		GetComponent<BoxCollider2D>().enabled = false;
		GetComponent<EdgeCollider2D>().enabled = false;
		//turn off heart
		UIManager.Instance.SetActiveUIHeart (false);
		if (CheckInsBossDie) 
		{
			InstantiateBossDie ();
			UIManager.Instance.SetEndLevel (true);

			PersistentSingleton<GameManager>.Instance.Player.SetNeverDie(true);

			// Three seconds later DelayStateClear freezes the player's controls and shows the
			// stage-clear UI.
			Invoke ("DelayStateClear", 3);

			PlayerPrefs.SetInt ("Boss", 2);
		}
		StartCoroutine ("WaitForBossDie");
	}

	private void DelayStateClear()
	{
		PersistentSingleton<GameManager>.Instance.Player.BehaviorState.CanJump = false;

		PersistentSingleton<GameManager>.Instance.Player.BehaviorState.CanShoot = false;

		PersistentSingleton<GameManager>.Instance.Player.BehaviorState.CanMoveFreely = false;

		PersistentSingleton<GameManager>.Instance.Player.BehaviorState.Stop = false;

		PersistentSingleton<GameManager>.Instance.Player.BehaviorState.Running = false;

		PersistentSingleton<GameManager>.Instance.Player.BehaviorState.RunFast = false;

		PersistentSingleton<GameManager>.Instance.Player.JumpEnabled = false;

		PersistentSingleton<GameManager>.Instance.Player._controller.SetHorizontalForce (0);

		UIManager.Instance.SetActiveStageClear (true);
	}

	public void BossStartRunBack()
	{
		BossController.startRunBack = true;
	}
	IEnumerator WaitForCoverDown()
	{
		yield return new WaitForSeconds (2.0f);
		if (i == checkplayerjump.i) 
		{
			BossStartCoverDown = true;
		}
	}
	public void InstantiateBossDie()
	{
		// All seven copies share one positionBossDie value, because it only changes between
		// frames.
		Instantiate (InsBossDie, positionBossDie, Quaternion.identity);
		Instantiate (InsBossDie, positionBossDie, Quaternion.identity);
		Instantiate (InsBossDie, positionBossDie, Quaternion.identity);
		Instantiate (InsBossDie, positionBossDie, Quaternion.identity);
		Instantiate (InsBossDie, positionBossDie, Quaternion.identity);
		Instantiate (InsBossDie, positionBossDie, Quaternion.identity);
		Instantiate (InsBossDie, positionBossDie, Quaternion.identity);
	}
	IEnumerator WaitForBossDie()
	{
		yield return new WaitForSeconds (3.0f);
		CheckInsBossDie = false;
	}
	/// <summary>
	/// Alternates the child sprite between the two colours numb times, at flickerSpeed per
	/// half-step. With 10 and 0.1 this lasts two seconds and ends on initialColor. It does nothing
	/// when there is no tk2dSprite child.
	/// </summary>
	protected virtual IEnumerator Flicker(Color32 initialColor,Color32 flickerColor,float flickerSpeed,int numb){
		if (GetComponentInChildren<tk2dSprite> () != null) {
			for (int i = 0; i <numb; i++) {
				GetComponentInChildren<tk2dSprite> ().color = initialColor;
				yield return new WaitForSeconds (flickerSpeed);
				GetComponentInChildren<tk2dSprite> ().color = flickerColor;
				yield return new WaitForSeconds (flickerSpeed);
			}
			GetComponentInChildren<tk2dSprite> ().color = initialColor;
		}
	}
	void OnTriggerEnter2D(Collider2D collider)
	{
		// A "Kill"-tagged contact counts only while checkFlyPlayerCollider is set, which is from
		// CoverUp until a hit or CoverDown.
		if (collider.tag == "Kill" && checkFlyPlayerCollider) 
		{
			checkplayerjump.isAttacked = true;
		}
	}
}
