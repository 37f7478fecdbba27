/*
 * Spawns its item prefabs at its own position on Start, gives each one a launch Speed, and then
 * removes itself after TimeDestroy seconds. The array length picks the pattern. One or three items
 * spawn FireBoom objects whose x speeds are mirrored when the direction is not positive. Four
 * items spawn FireEnemyE10 bars whose speeds are not mirrored. Any other length spawns nothing.
 */
using UnityEngine;

public class FireE10 : MonoBehaviour {

	public GameObject[] item;
	public Vector2 speed1;
	public Vector2 speed2;
	public Vector2 speed3;
	public Vector2 speed4;
	private GameObject Fire;
	/// <summary>
	/// Defaults to 1, which means no mirroring. SetDirection and SetTimeDestroy only take effect if
	/// they are called before Start, for example right after Instantiate.
	/// </summary>
	private float _direction = 1f;
	public float TimeDestroy;

	// Use this for initialization
	void Start () {
		FireBarJump ();
		Destroy(gameObject, TimeDestroy);
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void FireBarJump(){
		var pos = transform.position;
		if (item.Length == 1) {
			var Fire = Instantiate (item [0], pos, Quaternion.identity) as GameObject;
			// Mirroring example: speed1 (3, 5) with a direction of -1 gives (-3, 5).
			if (_direction > 0) {
				Fire.GetComponent<FireBoom> ().Speed = new Vector2 (speed1.x, speed1.y);
			} else {
				Fire.GetComponent<FireBoom> ().Speed = new Vector2 (-speed1.x, speed1.y);
			}
		}
		if (item.Length == 3) {
			if (_direction > 0) {
				var Fire_0 = Instantiate (item [0], pos, Quaternion.identity) as GameObject;
				Fire_0.GetComponent<FireBoom> ().Speed = new Vector2 (speed1.x, speed1.y);
				var Fire_1 = Instantiate (item [1], pos, Quaternion.identity) as GameObject;
				Fire_1.GetComponent<FireBoom> ().Speed = new Vector2 (speed2.x, speed2.y);
				var Fire_2 = Instantiate (item [2], pos, Quaternion.identity) as GameObject;
				Fire_2.GetComponent<FireBoom> ().Speed = new Vector2 (speed3.x, speed3.y);
			} else {
				var Fire_0 = Instantiate (item [0], pos, Quaternion.identity) as GameObject;
				Fire_0.GetComponent<FireBoom> ().Speed = new Vector2 (-speed1.x, speed1.y);
				var Fire_1 = Instantiate (item [1], pos, Quaternion.identity) as GameObject;
				Fire_1.GetComponent<FireBoom> ().Speed = new Vector2 (-speed2.x, speed2.y);
				var Fire_2 = Instantiate (item [2], pos, Quaternion.identity) as GameObject;
				Fire_2.GetComponent<FireBoom> ().Speed = new Vector2 (-speed3.x, speed3.y);
			}

		} else if (item.Length == 4) {
			var Fire_0 = Instantiate (item [0], pos, Quaternion.identity) as GameObject;
			Fire_0.GetComponent<FireEnemyE10> ().Speed = new Vector2 (speed1.x, speed1.y);
			var Fire_1 = Instantiate (item [1], pos, Quaternion.identity) as GameObject;
			Fire_1.GetComponent<FireEnemyE10> ().Speed = new Vector2 (speed2.x, speed2.y);
			var Fire_2 = Instantiate (item [2], pos, Quaternion.identity) as GameObject;
			Fire_2.GetComponent<FireEnemyE10> ().Speed = new Vector2 (speed3.x, speed3.y);
			var Fire_3 = Instantiate (item [3], pos, Quaternion.identity) as GameObject;
			Fire_3.GetComponent<FireEnemyE10> ().Speed = new Vector2 (speed4.x, speed4.y);
		}
	}

	public void SetTimeDestroy(float tg)
	{
		TimeDestroy = tg;
	}

	public void SetDirection(float x){
		this._direction = x;
	}

}
