/*
 * A thrown object that makes one 2-second DOTween jump arc, peaking at height, to a target offset
 * by Value and mirrored by direction. It destroys itself after 2 s, or 0.5 s after touching the
 * player. The target is computed once in Start, so the setters must be called before Start runs
 * for their values to count.
 */
using DG.Tweening;
using UnityEngine;

public class ProjectileFireE15 : MonoBehaviour
{
	private Sequence myAnim0;

	private RaycastHit2D rayCheckRight;

	private RaycastHit2D rayCheckLeft;

	private RaycastHit2D rayCheckDown;

	private RaycastHit2D rayCheckUp;

	public float RayLength;

	public Vector3 Value;

	private float direction;

	public LayerMask LayerMask = (LayerMask)0;

	public float height = 4f;

	private void Start()
	{
		// The x offset is subtracted. With direction 1 and Value.x 3, starting at x 10, it lands
		// at x 7.
		Vector3 vector = new Vector3(base.transform.position.x - direction * Value.x, base.transform.position.y + Value.y, 0f);
		if (myAnim0 == null || !myAnim0.IsPlaying())
		{
			myAnim0 = base.transform.DOJump(vector, height, 1, 2f);
		}
		Object.Destroy(base.gameObject, 2f);
	}

	private void Update()
	{
	}

	private void OnTriggerEnter2D(Collider2D coll)
	{
		if (coll.tag == "Player")
		{
			Object.Destroy(base.gameObject, 0.5f);
		}
	}

	public void SetDirection(float i)
	{
		direction = i;
	}

	public void SetValue(Vector3 v3)
	{
		Value = v3;
	}

	public void SetHeight(float x)
	{
		height = x;
	}
}
