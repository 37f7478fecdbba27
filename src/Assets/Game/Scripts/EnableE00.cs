/*
 * Spawns a copy of this object, with its children and Behaviours switched on, when it touches an
 * "Enable"-tagged trigger while untagged and on layer 0. A spawn needs MinTime seconds since the
 * last one, checkenable clear and no live clone. checkenable is cleared one second after Start,
 * and after each spawn only if respawn is set.
 */
using UnityEngine;
using System;

public class EnableE00 : MonoBehaviour
{
	public float MinTime = 10;
	public bool checkenable, respawn, canrespawm;
	GameObject cloneEnemy;
	long lastTime = 0;
	bool checkTime = false;
	void Start ()
	{
		Invoke ("DelayRespawn", 1f);
	}

	void DelayRespawn ()
	{
		checkenable = false;
	}

	void FixedUpdate ()
	{
		if (cloneEnemy != null)
		{
			canrespawm = false;
		}
		else
		{
			canrespawm = true;
		}
	}

	void Check (GameObject enemy, bool x)
	{
		for (int i = 0 ; i < enemy.transform.childCount ; i++)
		{
			enemy.transform.GetChild (i).gameObject.SetActive (x);
		}
		Behaviour[] components = enemy.GetComponents <Behaviour>();
		foreach(Behaviour component in components)
		{
			component.enabled = x;
		}
	}

	void OnTriggerEnter2D (Collider2D collider2D)
	{
		if (collider2D.tag == "Enable" && this.gameObject.layer == 0 && this.gameObject.tag == "Untagged")
		{
			// DateTime ticks are 100 ns each, so a MinTime of 10 means 100,000,000 ticks.
			if (DateTime.Now.Ticks - lastTime > MinTime * 10000000 && checkenable == false && canrespawm == true)
			{
				checkenable = true;
				cloneEnemy = Instantiate (this.gameObject, this.transform.position, Quaternion.identity)as GameObject;
				Check (cloneEnemy, true);
				lastTime = DateTime.Now.Ticks;
				Invoke ("Delay", MinTime);
			}
		}
	}

	void Delay ()
	{
		if (respawn)
		{
			checkenable = false;
		}
	}
}
