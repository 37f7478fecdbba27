/*
 * Spawns a pickup that rises 0.4 over 2 seconds with a DOTween move and plays its sound. After 2
 * seconds EnableScript turns on its walking AI and controller. From then on Check sets the walk
 * speed whenever the pickup is grounded. Touching the player awards PointsToAdd, spawns a floating
 * points text and destroys the pickup.
 */
using DG.Tweening;
using UnityEngine;

public class GreenLolipop : MonoBehaviour
{
	public AISimpleWalk aiSimpleWalk;

	public ControllerEnemy _controller;

	public string CheckItem;

	public float speed;

	[Space(10f)]
	private Tweener myAnim;

	private bool check;

	public AudioClip Sounds;

	private bool checkDie;

	public GameObject textPoint;

	public int PointsToAdd = 1000;

	private void Start()
	{
		if (myAnim == null || !myAnim.IsPlaying())
		{
			myAnim = base.transform.DOMoveY(base.transform.position.y + 0.4f, 2f);
		}
		if (Sounds != null)
		{
			PersistentSingleton<SoundsManager>.Instance.PlaySound(Sounds, base.transform.position);
		}
		Invoke("EnableScript", 2f);
		Check();
	}

	private void Update()
	{
		Check();
	}

	private void Check()
	{
		// check stays false until EnableScript runs, so the walk speed is not set during the rise.
		if (check && _controller.State.IsGrounded)
		{
			aiSimpleWalk.SetSpeedRun(speed);
		}
	}

	private void OnTriggerEnter2D(Collider2D collider)
	{
		if (collider.tag == "Player" && !checkDie)
		{
			// checkDie keeps points to one award even if more trigger events arrive before Destroy
			// takes effect.
			checkDie = true;
			PersistentSingleton<GameManager>.Instance.AddPoints(PointsToAdd);
			// SetText is called on the referenced textPoint object itself, before the copy is made
			// 0.8 above the pickup.
			textPoint.GetComponent<MoveText>().SetText(PointsToAdd);
			Vector3 position = new Vector3(base.transform.position.x, base.transform.position.y + 0.8f, base.transform.position.z);
			Object.Instantiate(textPoint, position, Quaternion.identity);
			Object.Destroy(base.gameObject);
		}
	}

	public void EnableScript()
	{
		GetComponent<AISimpleWalk>().enabled = true;
		GetComponent<ControllerEnemy>().enabled = true;
		check = true;
	}
}
