/*
 * Runs a gun through one firing cycle each time check is set. It rises 0.6 units above its start
 * height, covers up, fires a bomb two units above itself after one second, covers down three
 * seconds later, and sinks back to its start height. CoverDown flips checkTypeBom, so the bomb
 * type alternates every cycle.
 */
using UnityEngine;

public class BO2Gun : MonoBehaviour {
	public bool check;
	public float positionY;
	public Vector2 velocityGun;
	tk2dSpriteAnimator animator;
	public bool startCoverUp;
	public bool startAttack;
	public bool startCoverDown;
	public bool startGunMoveDown;
	public float Guns;
	public GameObject Bigbom;
	public GameObject Smallbom;
	private Vector3 posStartBom;
	public bool checkGun;
	public BO2Platform bo2Platform;
	public bool checkTypeBom;
	public Vector3 posSmallbom;

	void Start () {
		animator = GetComponent<tk2dSpriteAnimator> ();
		positionY = GetComponent<Transform> ().position.y;
		// Keeps the inspector speed. The direction sign is applied when moving up or down.
		Guns = velocityGun.y;
	}
	void Update () {
		if (check) {
			
			velocityGun.y = Guns;
			
			GunsMoveUp ();
		}
		if (startCoverUp) {
			CoverUp ();
		}

		if (startAttack){
			Invoke ("Attack", 1);
			// With checkGun set and small bombs selected, a second small bomb follows one second
			// after the first.
			if (checkGun == true && checkTypeBom == true) 
			{
				Invoke ("InstantiateSmallBom", 2);
			}
			startAttack = false;
		}
		
		if (startCoverDown) {
			Invoke ("CoverDown", 3);
			startCoverDown = false;

		}
		if (startGunMoveDown) {
			velocityGun.y = -Guns;
			GunsMoveDown ();
		}
	}
		
	public void GunsMoveUp()
	{		
		// Moves until 0.6 above positionY and then hands over to CoverUp. The last step may
		// overshoot slightly.
		if (transform.position.y - positionY <= 0.6f) {		
			transform.Translate (velocityGun*Time.deltaTime);		
		}
		if (transform.position.y - positionY >= 0.6f) {	
			startCoverUp = true;
			check = false;
		}
	}

	public void GunsMoveDown()
	{		
		if (transform.position.y - positionY >= 0f) {		
			transform.Translate (velocityGun*Time.deltaTime);		
		}
		if (transform.position.y - positionY <= 0f) {		
			startGunMoveDown = false;
		}
	}
		

	public void CoverUp()
	{
		GetComponent<BoxCollider2D> ().size = new Vector2 (0.8f, 1.6f);
		GetComponent<BoxCollider2D> ().offset = new Vector2 (0F, 0.8F);
		animator.Play ("Cover Up");
		startAttack = true;
		startCoverUp= false;
	}
	public void Attack()
	{
		posStartBom = new Vector3 (transform.position.x, transform.position.y+2, 0);

		// Clearing check on the prefabs first means every copy starts with check false, which
		// BomBoss turns into upward motion.
		Bigbom.GetComponent<BomBoss> ().check = false;
		Smallbom.GetComponent<BomBoss> ().check = false;
		if (checkTypeBom == true) {
			Instantiate (Smallbom, posStartBom, Quaternion.identity);
		} else {
			Instantiate (Bigbom, posStartBom, Quaternion.identity);
		}
		animator.Play ("Attack");
		startCoverDown = true;
		startAttack = false;
	}
		
	public void CoverDown()
	{
		// Flips the bomb type that the next cycle fires.
		checkTypeBom = !checkTypeBom;
		animator.Play ("Cover Down");
		GetComponent<BoxCollider2D> ().size = new Vector2 (0.8f, 0.8f);
		GetComponent<BoxCollider2D> ().offset = new Vector2 (0F, 0.3F);
		startGunMoveDown = true;
	}

	public void InstantiateSmallBom()
	{		
		posSmallbom = new Vector3 (transform.position.x, transform.position.y + 2, 0);

			Instantiate (Smallbom, posSmallbom, Quaternion.identity);
		
		animator.Play ("Attack");
	}

}
