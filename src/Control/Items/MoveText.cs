using UnityEngine;
using UnityEngine.UI;

public class MoveText : MonoBehaviour {

	void Start()
	{
		Destroy(gameObject, 1f);
	}

	void Update()
	{
		transform.Translate(Vector2.up * Time.deltaTime);
	}

	// the points show on the text of the prefab, before the enemy or the item instantiates it
	public void SetText(int point)
	{
		GetComponentInChildren<Text>().text = point.ToString();
	}
}
