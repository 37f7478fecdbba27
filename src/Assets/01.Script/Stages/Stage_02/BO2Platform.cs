/*
 * Tilts a platform between angles a and b by lerping on x. While check is set, x falls by 0.02 per
 * frame, and the first frame at 0 or below triggers both guns once; otherwise x rises back toward
 * 1 and requests a player-side check.
 */
using UnityEngine;

public class BO2Platform : MonoBehaviour {
	public float x;
	public bool check;
	public float a;
	public float b;
	public bool startCheckSidePlayer;
	public bool checkForce;
	public BO2Gun bo2gun1;
	public BO2Gun bo2gun2;
	public bool checkGunStart;
	void Start()
	{
	}
	void Update()
	{	
		PlatformRotation ();
		if (check) {
			if(x <= 0 && checkGunStart == false)
			{
				bo2gun1.check = true;
				bo2gun2.check = true;
				checkGunStart = true;
			}
			if (x <= 1.1f && x >= 0) {
				x = x - 0.02f;
				checkForce = true;
			}
		} 
		else 
		{
			checkGunStart = false;
			if (x >= -0.1f && x <= 1) {
				x = x + 0.02f;
				checkForce = false;
				startCheckSidePlayer = true;
			}
		}
	}
	public void PlatformRotation()
	{
		float currentAngle = Mathf.Lerp (a, b, x);
		GetComponent<Transform> ().rotation = Quaternion.Euler (0,0,currentAngle);
	}
}
