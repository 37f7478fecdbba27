/*
 * A level-select map node that keeps four colour flags (Blue, Green, Red, Yellow), with at most
 * one left set after Update runs. Each frame it plays the animation for the current colour, and it
 * loads the NameLevel scene when the player is on it and play has been requested. Start copies the
 * inspector flags into private fields so that Reset can restore them later. A node that turns blue
 * promotes red neighbours in NextLevel to yellow and tags them "Test". Entering a green node
 * spends one "Key" from PlayerPrefs; with no keys left it opens the buy-key UI instead.
 */
using UnityEngine;

public class MapLevel : MonoBehaviour
{
	public string NameLevel;

	public bool Blue;

	public bool Green;

	public bool Red;

	public bool Yellow;

	public bool hitPlay;

	public bool OnPoint;

	public GameObject[] NextLevel;

	/// <summary>
	/// Copies of the inspector colour flags taken in Start. Reset applies them in the order blue,
	/// green, red, yellow, so a later set copy wins: yellow beats red, red beats green, green beats
	/// blue.
	/// </summary>
	private bool blue;

	private bool green;

	private bool red;

	private bool yellow;

	public int numberDiamond;

	public GameObject DiamonMap;

	private int key;

	/// <summary>
	/// Latch that lets the blue branch of Update, including promoting the neighbours, run only once
	/// per instance. checkDiamond does the same for the diamond marker.
	/// </summary>
	private bool check;

	private bool checkDiamond;

	private void Start()
	{
		key = PlayerPrefs.GetInt("Key");
		if (Blue)
		{
			blue = true;
		}
		if (Green)
		{
			green = true;
		}
		// Red takes effect in Start and clears Blue, so the diamond block just below is skipped
		// for red nodes.
		if (Red)
		{
			GetComponentInChildren<tk2dSpriteAnimator>().Play("Red");
			base.gameObject.tag = "Untagged";
			Blue = false;
			Yellow = false;
			Green = false;
			red = true;
		}
		if (Yellow)
		{
			yellow = true;
		}
		// The marker is parented to the node and placed 0.2 units below it at z 0. A numberDiamond
		// of 1, 2 or 3 picks the sprite, and any other positive value keeps the prefab's own
		// sprite.
		if (numberDiamond > 0 && Blue)
		{
			Vector3 position = base.transform.position;
			GameObject gameObject = Object.Instantiate(DiamonMap, position, Quaternion.identity) as GameObject;
			gameObject.transform.SetParent(base.transform);
			gameObject.transform.position = new Vector3(base.transform.position.x, base.transform.position.y - 0.2f, 0f);
			if (numberDiamond == 1)
			{
				gameObject.GetComponentInChildren<tk2dSprite>().SetSprite("Diamond 1");
			}
			else if (numberDiamond == 2)
			{
				gameObject.GetComponentInChildren<tk2dSprite>().SetSprite("Diamond 2");
			}
			else if (numberDiamond == 3)
			{
				gameObject.GetComponentInChildren<tk2dSprite>().SetSprite("Diamond 3");
			}
		}
	}

	private void Update()
	{
		// Runs at most once because of checkDiamond, so a diamond count set after this block has
		// run is never shown.
		if (numberDiamond > 0 && Blue && !checkDiamond)
		{
			checkDiamond = true;
			Vector3 position = base.transform.position;
			GameObject gameObject = Object.Instantiate(DiamonMap, position, Quaternion.identity) as GameObject;
			gameObject.transform.SetParent(base.transform);
			gameObject.transform.position = new Vector3(base.transform.position.x, base.transform.position.y - 0.2f, 0f);
			if (numberDiamond == 1)
			{
				gameObject.GetComponentInChildren<tk2dSprite>().SetSprite("Diamond 1");
			}
			else if (numberDiamond == 2)
			{
				gameObject.GetComponentInChildren<tk2dSprite>().SetSprite("Diamond 2");
			}
			else if (numberDiamond == 3)
			{
				gameObject.GetComponentInChildren<tk2dSprite>().SetSprite("Diamond 3");
			}
			Yellow = false;
			Green = false;
			Red = false;
		}
		// Only the first frame with Blue enters here. On later frames Blue stays true and the
		// other flags are false, so none of the else-if branches play anything. For example, a red
		// neighbour is switched to Yellow here, and its own Update then plays "Yellow".
		if (Blue && !check)
		{
			check = true;
			base.gameObject.tag = "Test";
			for (int i = 0; i < NextLevel.Length; i++)
			{
				// Every NextLevel entry must carry a MapLevel; a null entry or a missing component
				// throws here.
				if (NextLevel[i].GetComponent<MapLevel>().Red)
				{
					NextLevel[i].GetComponent<MapLevel>().Red = false;
					NextLevel[i].GetComponent<MapLevel>().Yellow = true;
				}
				NextLevel[i].tag = "Test";
			}
			Yellow = false;
			Green = false;
			Red = false;
			GetComponentInChildren<tk2dSpriteAnimator>().Play("Blue");
		}
		else if (Green)
		{
			GetComponentInChildren<tk2dSpriteAnimator>().Play("Green");
			Blue = false;
			Yellow = false;
			Red = false;
		}
		else if (Yellow)
		{
			GetComponentInChildren<tk2dSpriteAnimator>().Play("Yellow");
			base.gameObject.tag = "Test";
			Blue = false;
			Green = false;
			Red = false;
		}
		else if (Red)
		{
			GetComponentInChildren<tk2dSpriteAnimator>().Play("Red");
			base.gameObject.tag = "Untagged";
			Blue = false;
			Yellow = false;
			Green = false;
		}
		// OnPoint is only ever set, never cleared in this class, so once the player has touched
		// the node, a later hitPlay still enters.
		if (OnPoint && hitPlay && (Blue || Yellow || Green))
		{
			// Blue and yellow load for free. With green and key 3, the stored key becomes 2 and
			// the scene loads. With key 0 the UI opens and hitPlay is cleared so the prompt is not
			// reopened every frame.
			if ((Blue || Yellow) && !Green)
			{
				Application.LoadLevel(NameLevel);
			}
			else if (Green)
			{
				key = PlayerPrefs.GetInt("Key");
				if (key > 0)
				{
					key--;
					PlayerPrefs.SetInt("Key", key);
					Application.LoadLevel(NameLevel);
				}
				else
				{
					UIManager.Instance.SetActiveUIBuyKey(true);
					hitPlay = false;
				}
			}
		}
	}

	public void OnTriggerStay2D(Collider2D collider)
	{
		if (collider.tag == "Player")
		{
			OnPoint = true;
		}
	}

	public void HitPlay(bool x)
	{
		hitPlay = x;
	}

	public void Reset()
	{
		if (blue)
		{
			Blue = true;
			Yellow = false;
			Green = false;
			Red = false;
		}
		if (green)
		{
			Green = true;
			Yellow = false;
			Blue = false;
			Red = false;
		}
		if (red)
		{
			Red = true;
			Yellow = false;
			Green = false;
			Blue = false;
		}
		if (yellow)
		{
			Yellow = true;
			Blue = false;
			Green = false;
			Red = false;
		}
	}

	/// <summary>
	/// Takes effect only if Update's diamond step has not yet run.
	/// </summary>
	public void SetNUmberDiamond(int i)
	{
		numberDiamond = i;
	}
}
