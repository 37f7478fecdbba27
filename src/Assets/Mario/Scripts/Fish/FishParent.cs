/*
 * Spawns Fish clones here on a frame-counted interval, giving each FishFly a random jump power and
 * a jump distance signed toward the player; spawning runs only while this object is visible.
 */
using UnityEngine;

public class FishParent : MonoBehaviour {

	public GameObject Fish;
	public GameObject Mainchar;
	public float timeWait;
	private float checkTime;
	public float DistanceJumpXMin;
	public float DistanceJumpXMax;
	public float JumpPowerMin;
	public float JumpPowerMax;
	public bool checkSide;

	private void Start () {
		checkTime = 60.0f * timeWait;
		Mainchar = GameObject.FindGameObjectWithTag ("Player");
	}

	private void Update () {
		if(transform.position.x <= Mainchar.transform.position.x)
		{
			checkSide = true;	
		}

		if(transform.position.x > Mainchar.transform.position.x)
		{
			checkSide = false;	
		} 

		checkTime = checkTime + 1;
		// Period is 60*timeWait frames, not seconds. Start seeds one full period so the first
		// Update spawns: timeWait 2 gives 120, then 121 % 120 = 1.
		if (System.Convert.ToInt64 (checkTime % (60.0f * timeWait)) == 1) {
			GameObject jump = (GameObject)Instantiate(Fish);
			jump.transform.position = this.transform.position;
			if(checkSide)
			{
				jump.GetComponent<FishFly>().DistanceJumpX = Random.Range(Mathf.Abs(DistanceJumpXMin),Mathf.Abs(DistanceJumpXMax));
			}
			else
			{
				jump.GetComponent<FishFly>().DistanceJumpX = Random.Range(-Mathf.Abs(DistanceJumpXMin),-Mathf.Abs(DistanceJumpXMax));
			}
			jump.GetComponent<FishFly>().JumpPower = Random.Range(JumpPowerMin,JumpPowerMax);
		}
	}

	public void OnBecameVisible () {
		this.enabled = true;
	}

	public void  OnBecameInvisible () {
		this.enabled = false;
	}

}
