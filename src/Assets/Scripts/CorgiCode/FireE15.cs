/*
 * Fires three ProjectileFireE15 copies of item[1] from its own position, each with its own speed
 * and height and the shared direction, then removes itself after timeDestroy seconds.
 */
using UnityEngine;

public class FireE15 : MonoBehaviour {
	public GameObject[] item;
	public Vector3 speed1;
	public Vector3 speed2;
	public Vector3 speed3;
	/// <summary>
	/// Stays 0 unless SetDirection is called before Start runs.
	/// </summary>
	private float _direction;
	public	float height1;
	public float height2;
	public float height3;
	public float timeDestroy = 2f;
	// Use this for initialization
	void Start () {
		FireBarJump ();
		Destroy (gameObject, timeDestroy);
	}

	public void FireBarJump(){
		var pos = transform.position;
		// Every copy comes from item[1], so the array needs at least two entries.
		var Fire_0 = Instantiate (item [1], pos, Quaternion.identity) as GameObject;
		Fire_0.GetComponent<ProjectileFireE15> ().SetValue (speed1);
		Fire_0.GetComponent<ProjectileFireE15> ().SetDirection (_direction);
		Fire_0.GetComponent<ProjectileFireE15> ().SetHeight (height1);
		var Fire_1 = Instantiate (item [1], pos, Quaternion.identity) as GameObject;
		Fire_1.GetComponent<ProjectileFireE15> ().SetValue (speed2);
		Fire_1.GetComponent<ProjectileFireE15> ().SetDirection (_direction);
		Fire_1.GetComponent<ProjectileFireE15> ().SetHeight (height2);
		var Fire_2 = Instantiate (item [1], pos, Quaternion.identity) as GameObject;
		Fire_2.GetComponent<ProjectileFireE15> ().SetValue (speed3);
		Fire_2.GetComponent<ProjectileFireE15> ().SetDirection (_direction);
		Fire_2.GetComponent<ProjectileFireE15> ().SetHeight (height3);
	}

	public void SetDirection(float x){
		this._direction = x;
	}
}
