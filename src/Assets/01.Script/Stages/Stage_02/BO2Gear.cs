/*
 * Moves the boss carrier horizontally and decides where it stops. It starts advancing once the
 * player is close, moving against side, and touching the checkBoss trigger stops it and starts
 * BO2Attack's cover-up cycle. After BO2Attack sets startRunBack, the carrier moves the other way
 * until its offset from checkBoss.positionCheckBoss crosses a threshold. The threshold depends on
 * checkSide and bo2Gun1's bomb type. At that point it sets check on both platforms, which tilt and
 * raise the guns.
 */
using UnityEngine;

public class BO2Gear : MonoBehaviour {
	public Transform player;
	public Vector2 SpeedX;
	public bool startRunBack;
	public bool checkFire;
	public bool start;
	public BO2Attack bo2Attack;
	private float startSpeed;
	public checkBoss checkBoss;
	public float lengthstartFireSmallL;
	public float lengthstartFireSmallR;
	public float lengthstartFireBigL;
	public float lengthstartFireBigR;
	public BO2Gun bo2Gun1;
	public BO2Gun bo2Gun2;
	public BO2Platform bo2PlatformLeft;
	public BO2Platform bo2PlatformRight;
	public checkBomDown checkbomdown;
	public bool checkStart;
	public float side;
	void Start () {	
		startSpeed = SpeedX.x;
		player = GameObject.FindGameObjectWithTag ("Player").transform;
	}
	void Update () {
		// The test passes at 8 or below, including negative values when the player is to the
		// right. checkStart makes it fire once.
		if (transform.position.x - player.position.x <= 8 && checkStart) {
			start = true;
			checkStart = false;
		}
		if (start) {
			// With side 1 and startSpeed 2, advancing moves at -2 and running back at +2.
			// BO2Attack sets side to 1 or -1.
			SpeedX=new Vector2(-Mathf.Abs(startSpeed) * side,0);
			SpeedRun ();
			checkbomdown.i = 0;
		}
		if (startRunBack) 
		{
			SpeedX=new Vector2(Mathf.Abs(startSpeed) * side,0);
			SpeedRun ();
		}
		if (bo2Attack.BossStartDie == true) 
		{
			startRunBack = false;
			start = false;
			transform.Translate (Vector2.zero);

		}
		// Eight stop tests, one for each combination of checkSide, bomb type and direction. Moving
		// left stops once the offset falls to the threshold, and moving right once it rises to it.
		// Example: checkSide true, small bomb, SpeedX.x -2, lengthstartFireSmallL 3: an offset of
		// 2.9 stops.
		if(startRunBack == true && bo2Attack.checkSide == true)
		{
			if(GetComponent<Transform> ().position.x - checkBoss.positionCheckBoss <= lengthstartFireSmallL && bo2Gun1.checkTypeBom == true && SpeedX.x <= 0)
			{
				bo2PlatformLeft.check = true;
				bo2PlatformRight.check = true;
				startRunBack = false;
			}
		}

		if(startRunBack == true && bo2Attack.checkSide == true)
		{
			if(GetComponent<Transform> ().position.x - checkBoss.positionCheckBoss >= lengthstartFireSmallL && bo2Gun1.checkTypeBom == true && SpeedX.x >= 0)
			{
				bo2PlatformLeft.check = true;
				bo2PlatformRight.check = true;
				startRunBack = false;
			}
		}

		if(startRunBack == true && bo2Attack.checkSide == false)
		{
			if(GetComponent<Transform> ().position.x - checkBoss.positionCheckBoss >= lengthstartFireSmallR && bo2Gun1.checkTypeBom == true && SpeedX.x >= 0)
			{
				bo2PlatformLeft.check = true;
				bo2PlatformRight.check = true;
				startRunBack = false;
			}
		}

		if(startRunBack == true && bo2Attack.checkSide == false)
		{
			if(GetComponent<Transform> ().position.x - checkBoss.positionCheckBoss <= lengthstartFireSmallR && bo2Gun1.checkTypeBom == true && SpeedX.x <= 0)
			{
				bo2PlatformLeft.check = true;
				bo2PlatformRight.check = true;
				startRunBack = false;
			}
		}

		if (startRunBack == true && bo2Attack.checkSide == true) {
			if (GetComponent<Transform> ().position.x - checkBoss.positionCheckBoss >= lengthstartFireBigL && bo2Gun1.checkTypeBom == false && SpeedX.x >= 0) {
				bo2PlatformLeft.check = true;
				bo2PlatformRight.check = true;
				startRunBack = false;
			}
		}
		
		if (startRunBack == true && bo2Attack.checkSide == true) {
			if (GetComponent<Transform> ().position.x - checkBoss.positionCheckBoss <= lengthstartFireBigL && bo2Gun1.checkTypeBom == false && SpeedX.x <= 0) {
				bo2PlatformLeft.check = true;
				bo2PlatformRight.check = true;
				startRunBack = false;
			}
		}
		
		if (startRunBack == true && bo2Attack.checkSide == false) {
			if (GetComponent<Transform> ().position.x - checkBoss.positionCheckBoss >= lengthstartFireBigR && bo2Gun1.checkTypeBom == false && SpeedX.x >= 0) {
				bo2PlatformLeft.check = true;
				bo2PlatformRight.check = true;
				startRunBack = false;
			}
		}
		
		if (startRunBack == true && bo2Attack.checkSide == false) {
			if (GetComponent<Transform> ().position.x - checkBoss.positionCheckBoss <= lengthstartFireBigR && bo2Gun1.checkTypeBom == false && SpeedX.x <= 0) {
				bo2PlatformLeft.check = true;
				bo2PlatformRight.check = true;
				startRunBack = false;
			}
		}

		// A zero speed while idle is what makes BO2GearL play its idle clip.
		if (start == false && startRunBack == false) 
		{
			SpeedX.x = 0;
		}
	}
	public void SpeedRun()
	{
		transform.Translate(SpeedX * Time.deltaTime);

	}
	void OnTriggerEnter2D(Collider2D collider)
	{
		if (collider.tag == "checkBoss") 
		{
			bo2Attack.checkPosition = true;
			start = false;
			bo2Attack.BossStartCoverUp = true;
		}
	}
}
