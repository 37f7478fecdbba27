/*
 * Trigger zone that drags whatever is inside it by AddForce units per second. OnTriggerStay2D
 * records the Player and fills one dictionary per tag (Enemy, Item, FireBoom) with true for each
 * object currently inside. OnTriggerExit2D marks those objects false instead of removing them.
 * Update then translates the Player, unless it is burning or dead, and every object flagged true,
 * each in its own local space through Transform.Translate.
 */
using UnityEngine;
using System.Linq;
using System.Collections;
using System.Collections.Generic;

public class PullOrPushBoss : MonoBehaviour {

	public Vector2 AddForce;
	public bool checkPlayer;
    public GameObject Enemy;
    public GameObject Player;
    public GameObject Item;
    public Dictionary<GameObject,bool> fireBoom = new Dictionary<GameObject, bool>();
    public Dictionary<GameObject,bool> enemy = new Dictionary<GameObject, bool>();
	public Dictionary<GameObject,bool> item = new Dictionary<GameObject, bool>();
	bool pull, push;
	bool checkPushPull;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(checkPlayer && Player != null)
		{
		 	if(Player.GetComponent<MainCharacter>().BehaviorState.Burn == false && Player.GetComponent<MainCharacter>().BehaviorState.IsDead == false)
		 	{
		 		Player.transform.Translate(AddForce * Time.deltaTime);
		 	}
		}

		// Entries are never removed here, so keys for destroyed objects remain; Unity's null
		// comparison skips them.
		for (int i = 0; i < enemy.Count; i ++)
		{
			if(enemy.ElementAt(i).Key != null)
			{
                if (enemy.ElementAt(i).Value == true)
                {
                    enemy.ElementAt(i).Key.transform.Translate(AddForce * Time.deltaTime);
                }
			}
		}

		for (int i = 0; i < item.Count; i ++)
		{
			if(item.ElementAt(i).Key != null)
			{
                if (item.ElementAt(i).Value == true)
                {
                    item.ElementAt(i).Key.transform.Translate(AddForce * Time.deltaTime);
                }
			}
		}

        for (int i = 0; i < fireBoom.Count; i++)
        {
            if (fireBoom.ElementAt(i).Key != null)
            {
                if (fireBoom.ElementAt(i).Value == true)
                {
                    fireBoom.ElementAt(i).Key.transform.Translate(AddForce * Time.deltaTime);
                }
            }
        }
	}
	IEnumerator WaitForPullPush()
	{
		yield return new WaitForSeconds(2.2f);
		 pull = false;
		 push = false;
	}
	void OnTriggerStay2D (Collider2D collider) {	
		if (collider.tag == "Player") {
			Player = collider.gameObject;
            checkPlayer = true;
		}
		if (collider.tag == "Enemy"){
			// Stay fires on every physics step while the colliders overlap, so the key is added
			// once and afterwards only refreshed to true.
			if (!enemy.ContainsKey (collider.gameObject)){
				enemy.Add (collider.gameObject, true);
			}
			else {
				enemy [collider.gameObject] = true;
			}
		}
		if (collider.tag == "Item"){
			if (!item.ContainsKey (collider.gameObject)){
				item.Add (collider.gameObject, true);
			}
			else {
				item [collider.gameObject] = true;
			}
		}
        if ((collider.tag == "FireBoom"))
        {
			if (!fireBoom.ContainsKey(collider.gameObject)){
				fireBoom.Add (collider.gameObject, true);
			}
			else {
				fireBoom [collider.gameObject] = true;
			}
        }
	}

	void OnTriggerExit2D(Collider2D collider)
    {
       // Any exiting collider, whatever its tag, clears checkPlayer; the next OnTriggerStay2D from
       // a Player still inside sets it again.
       if(checkPlayer)
       {
       	checkPlayer = false;
       }
		if (collider.tag == "Enemy"){
			// Assigning through the indexer adds the key if it is missing, so an exit with no
			// recorded stay still creates a false entry.
			enemy[collider.gameObject] = false;
		}
		if (collider.tag == "Item"){
			 item[collider.gameObject] = false;
		}
        if ((collider.tag == "FireBoom"))
        {
            fireBoom[collider.gameObject] = false;
        }
    }

	public void SetPush(bool x)
	{
		push = true;
	}

	public void SetPull(bool x)
	{
		pull = true;
	}
}
