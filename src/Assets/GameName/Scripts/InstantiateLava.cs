/*
 * Raises and lowers lava on a frame-counted cycle. Every 45*(timeHold+2*duringtime) frames, Lava
 * starts a DOTween move up by domovey over duringtime seconds, which plays back down once. Update
 * also builds the row of sizeLava column pieces. Setting check pauses the tween, and clearing it
 * resumes the tween.
 */
using DG.Tweening;
using UnityEngine;

public class InstantiateLava : MonoBehaviour
{
	private Tweener myAnim;

	public float domovey;

	public int duringtime;

	public int timeHold;

	public GameObject Camera;

	public int sizeLava;

	public float sizeX;

	public GameObject ColumLava;

	public bool check;

	private int x;

	private int checkTime;

	private void Start()
	{
		x = 0;
		// checkTime starts 5 short of the period, so the first rise begins on the fifth frame.
		// With timeHold 2 and duringtime 1, the period is 180 frames and the counter starts at
		// 175.
		checkTime = 45 * (timeHold + duringtime * 2) - 5;
	}

	private void Update()
	{
		checkTime++;
		if (checkTime % (45 * (timeHold + duringtime * 2)) == 0)
		{
			Lava();
		}
		if (x <= sizeLava - 1)
		{
			GameObject gameObject = Object.Instantiate(ColumLava);
			gameObject.transform.parent = base.gameObject.transform;
			gameObject.transform.position = new Vector2(GetComponent<Transform>().position.x + (float)x * sizeX, GetComponent<Transform>().position.y);
			x++;
		}
		if (check)
		{
			myAnim.Pause();
		}
		else
		{
			myAnim.Play();
		}
	}

	private void Lava()
	{
		// A new tween starts only when none is playing, so the next cycle never cuts the current
		// one short.
		if (myAnim == null || !myAnim.IsPlaying())
		{
			myAnim = base.transform.DOMoveY(base.transform.position.y + domovey, duringtime).SetLoops(2, LoopType.Yoyo).SetDelay(0.05f)
				.Play()
				.SetAutoKill(true);
		}
	}
}
