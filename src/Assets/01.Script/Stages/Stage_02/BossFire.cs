/*
 * Holds two boss attacks. While startBossJump is set, BossJump lifts the body and leaves MidBoss
 * copies at the start height. FireBarJump throws three items from the boss position in DOTween
 * jump arcs that land 4, 8 and 12 units left, at y -2.
 */
using UnityEngine;
using DG.Tweening;

public class BossFire : MonoBehaviour {
	Sequence myAnim0;
	Sequence myAnim1;
	Sequence myAnim2;
	public GameObject[] item;
	public Vector3 FireEndValue0;
	public Vector3 FireEndValue1;
	public Vector3 FireEndValue2;
	public GameObject MidBoss;
	public int LengthMidBoss;
	int i;
	float PositionBossStart;
	public float speed;
	public bool startBossJump;
	void Start()
	{
		i = 1;
		PositionBossStart = GetComponent<Transform> ().position.y;
	}
	void Update()
	{
		if (startBossJump == true) {
			BossJump ();
		}
	}
	public void BossJump()
	{
		if (i <= LengthMidBoss) {
			// i starts at 1, so with LengthMidBoss 3, copies appear after rises of 0.75, 1.5 and
			// 2.25. The velocity is then set to zero.
			if (Mathf.Abs(GetComponent<Transform> ().position.y - PositionBossStart) >= 0.75f*i){
				GameObject go3 = Instantiate (MidBoss) as GameObject;
				go3.transform.position = new Vector2 (GetComponent<Transform> ().position.x, PositionBossStart);
				Debug.Log (PositionBossStart);
				i++;
			}
		}
		if (i <= LengthMidBoss) {
			GetComponent<Rigidbody2D> ().velocity = new Vector2 (0, speed);
		} else {
			GetComponent<Rigidbody2D> ().velocity = new Vector2 (0, 0);
		}
	}
	public void FireBarJump()
	{		
		FireEndValue0 = new Vector3 (transform.position.x - 4, -2, 0);
		GameObject go3 = Instantiate (item [0]) as GameObject;
		go3.transform.position = new Vector3 (GetComponent<Transform> ().position.x, GetComponent<Transform> ().position.y, 0);
		// A tween starts only if the previous one in this slot is not playing. Otherwise the new
		// item stays at the boss position. Each arc is one jump, height 8, lasting 1.5 seconds.
		if (myAnim0 == null || !myAnim0.IsPlaying()) {	
			myAnim0 = go3.transform.DOJump (FireEndValue0, 8f, 1, 1.5f, false);			
		}

		FireEndValue1 = new Vector3 (transform.position.x - 8, -2, 0);
		GameObject go2 = Instantiate (item [1]) as GameObject;
		go2.transform.position = new Vector3 (GetComponent<Transform> ().position.x, GetComponent<Transform> ().position.y, 0);
		if (myAnim1 == null || !myAnim1.IsPlaying()) {			
			myAnim1 = go2.transform.DOJump (FireEndValue1, 8f, 1, 1.5f, false);			
		}

		FireEndValue2 = new Vector3 (transform.position.x - 12, -2, 0);
		GameObject go1 = Instantiate (item [2]) as GameObject;
		go1.transform.position = new Vector3 (GetComponent<Transform> ().position.x, GetComponent<Transform> ().position.y, 0);
		if (myAnim2 == null || !myAnim2.IsPlaying()) {
			myAnim2 = go1.transform.DOJump (FireEndValue2, 8f, 1, 1.5f, false);
		}
	}
}
