/*
 * Item that walks off after spawning. It plays its sound, and 0.2 seconds later EnableScript
 * switches on AISimpleWalk and ControllerEnemy and sets check. From then on Check runs every frame
 * and applies speed as the run speed whenever the controller reports it is grounded.
 */
using UnityEngine;

public class ItemGreenLolipopIce : MonoBehaviour {

	public AISimpleWalk aiSimpleWalk;
	public ControllerEnemy _controller;
	public string CheckItem;
	public float speed;
	[Space(10)]
	bool check;
	public AudioClip Sounds;

	bool checkDie;

	public GameObject textPoint;
	public int PointsToAdd = 1000;

	void Start() {
		if(Sounds != null)
		{
			PersistentSingleton<SoundsManager>.Instance.PlaySound(Sounds, transform.position);
		}

		Invoke("EnableScript",0.2f);

		Check();
	}
	void Update() {
		Check();
	}

	void Check(){
		if(check && _controller.State.IsGrounded)
		{
			aiSimpleWalk.SetSpeedRun(speed);
		}
	}
	void OnTriggerEnter2D(Collider2D collider) {
		if (collider.tag == "Player") {

			if (!checkDie) {
				checkDie = true;
				// Points are added only while the GameManager has a Player, but the score text
				// still appears and the item is still destroyed.
				if(PersistentSingleton<GameManager>.Instance.Player != null)
				{
					PersistentSingleton<GameManager>.Instance.AddPoints(PointsToAdd);
				}
				
				textPoint.GetComponent<MoveText>().SetText(PointsToAdd);

				Vector3 temppos = new Vector3(transform.position.x, transform.position.y + 0.8f, transform.position.z);
				Instantiate(textPoint, temppos, Quaternion.identity);
				
				Destroy (gameObject);
			}	
		}
		if(collider.tag == "Destroy"){
			Destroy(gameObject);
		}
	}

	public void EnableScript(){
		GetComponent<AISimpleWalk>().enabled = true;
		GetComponent<ControllerEnemy>().enabled = true;
		check = true;
	}
}
