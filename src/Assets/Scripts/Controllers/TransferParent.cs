/*
 * Builds a conveyor belt of Length segments over a few frames, then moves whatever rides it. Each
 * frame, the player and any tagged objects flagged true in the three dictionaries are translated
 * by AddForce scaled by frame time. The trigger callbacks keep those flags and the player
 * reference up to date.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class TransferParent : MonoBehaviour {
	public GameObject transferL;
	public GameObject transferM;
	public GameObject transferR;
	/// <summary>
	/// Index of the next segment. It starts at 1, reaches Length for the right piece, and ends at
	/// Length+1, which stops the building.
	/// </summary>
	private int x;
	public int Length;
	public Vector2 AddForce;
	public bool checkPlayer;
	public GameObject Enemy;
	public GameObject Player;
	public GameObject Item;
	public GameObject FireBoom;
	public Dictionary<GameObject,bool> fireBoom = new Dictionary<GameObject, bool>();
	public Dictionary<GameObject,bool> enemy = new Dictionary<GameObject, bool>(); 
	public Dictionary<GameObject,bool> item = new Dictionary<GameObject, bool>(); 
	void Start () {
		x = 1;
	}
	
	void Update () {
	// The left and first middle piece can both appear in the first frame. For Length=4: frame 1
	// places the left piece at 0 and a middle at 0.8; frame 2 places a middle at 1.6 and the right
	// piece at 2.4. The collider then gets offset 1.2 and width 3.2.
	if(x == 1)
	{
		GameObject obj = Instantiate(transferL) as GameObject;
		obj.GetComponent<Transfer>().Force = AddForce.x;
		obj.transform.parent = gameObject.transform;
		obj.transform.position = new Vector2(transform.position.x,transform.position.y);
		x++;
	}

	if (x > 1 && x < Length)
		{
			GameObject obj = Instantiate(transferM) as GameObject;
			obj.GetComponent<Transfer>().Force = AddForce.x;
			obj.transform.parent = gameObject.transform;
			obj.transform.position = new Vector2(transform.position.x + (x-1) * 0.8f,transform.position.y);
			x++;
		}

		if(x == Length)
		{	
			// Force is written to the transferR prefab before cloning, so the copy carries the
			// value.
			transferR.GetComponent<Transfer>().Force = AddForce.x;
			GameObject obj = Instantiate(transferR) as GameObject;
			obj.transform.parent = gameObject.transform;
			obj.transform.position = new Vector2(transform.position.x + (x-1) * 0.8f,transform.position.y);
			// An offset of (x-1)*0.4 is half the span between the first and last segment centres,
			// which centres the box over the belt.
			GetComponent<BoxCollider2D>().offset = new Vector2((x-1) *0.4f, 0.45f);
			GetComponent<BoxCollider2D>().size = new Vector2(0.8f * x , 0.15f);
			x++;
		}
		
		if(checkPlayer && Player != null)
		{
			// The player is moved only if not already blocked on the side the belt pushes toward.
			// An AddForce.x of 0 moves the player in neither case.
			if((!Player.GetComponent<MainCharacter>()._controller.State.IsCollidingLeft && AddForce.x < 0) || (!Player.GetComponent<MainCharacter>()._controller.State.IsCollidingRight && AddForce.x > 0))
			{
				Player.transform.Translate(AddForce * Time.deltaTime);
			}
			
		}
		for (int i = 0; i < enemy.Count; i++)
		{
			// Destroyed objects compare equal to null in Unity and are skipped, but their entries
			// stay in the dictionary.
			if(enemy.ElementAt(i).Key != null)
				{
					if(enemy.ElementAt(i).Value)
					{
						enemy.ElementAt(i).Key.transform.Translate(AddForce * Time.deltaTime);
					}
				}
		}
		for (int i = 0; i < item.Count; i++)
		{
			if(item.ElementAt(i).Key != null)
				{
					if(item.ElementAt(i).Value)
					{
						item.ElementAt(i).Key.transform.Translate(AddForce * Time.deltaTime);
					}
				}
		}

		for (int i = 0; i < fireBoom.Count; i++)
		{
			if(fireBoom.ElementAt(i).Key != null)
				{
					// FireBoom objects move only while they have no parent.
					if(fireBoom.ElementAt(i).Value && fireBoom.ElementAt(i).Key.transform.parent == null)
				{
					fireBoom.ElementAt(i).Key.transform.Translate(AddForce * Time.deltaTime);
				}
				}

		}
		
	}

	void OnTriggerStay2D(Collider2D collider)
	{
		if(collider.tag == "Player")
		{
			Player = collider.gameObject;
			checkPlayer = true;
			Debug.Log("here");
		}
		if(collider.tag == "Enemy")
		{
		
			// Stay fires every physics frame, so an existing key is just flagged true again.
			if(!enemy.ContainsKey(collider.gameObject))
			{
				enemy.Add(collider.gameObject, true);
			}
			else
			{
				enemy[collider.gameObject] = true;
			}
		}
		if(collider.tag == "Item")
		{
			
			if(!item.ContainsKey(collider.gameObject))
			{
				item.Add(collider.gameObject, true);
			}
			else
			{
				item[collider.gameObject] = true;
			}
		}
		if(collider.tag == "FireBoom")
		{
			if(!fireBoom.ContainsKey(collider.gameObject))
			{
				fireBoom.Add(collider.gameObject, true);
			}
			else
			{
				fireBoom[collider.gameObject] = true;
			}
		}

	}

	void OnTriggerExit2D(Collider2D collider)
	{
		// Any collider leaving clears checkPlayer, not only the player.
		if(checkPlayer)
		{
			checkPlayer = false;
			Debug.Log("?????");
		}
		
		if(collider.tag == "Enemy")
		{
			// The indexer setter adds the key if it is missing, so an exit without a prior stay
			// does not throw.
			enemy[collider.gameObject] = false;
		}
		if(collider.tag == "Item")
		{
			item[collider.gameObject] = false;
		}
		if(collider.tag == "FireBoom")
		{
			fireBoom[collider.gameObject] = false;
		}
	}


	/// <summary>
	/// Public switches that turn both per-frame movement and the trigger on or off.
	/// </summary>
	public void Visible()
	{
		enabled = true; 
		GetComponent<BoxCollider2D>().enabled = true;
	}

	public void Invisible()
	{
		enabled = false; 
		GetComponent<BoxCollider2D>().enabled = false;

	}
}
