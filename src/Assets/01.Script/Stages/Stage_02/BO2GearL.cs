/*
 * Each frame, plays one of three inspector-named clips chosen by the sign of Gear.SpeedX.x: right,
 * left, or idle at zero.
 */
using UnityEngine;

public class BO2GearL : MonoBehaviour {
	tk2dSpriteAnimator animator;
	public BO2Gear Gear;
	public string nameClipRight;
	public string nameClipLeft;
	public string nameClipIdle;

	void Start () {
		animator = GetComponent<tk2dSpriteAnimator> ();
	}
	void Update () {
		if (Gear.SpeedX.x > 0) {
			animator.Play (nameClipRight);
		}
		if (Gear.SpeedX.x < 0) {
			animator.Play (nameClipLeft);
		}
		if (Gear.SpeedX.x == 0) {
			animator.Play (nameClipIdle);
		}
	}
}
