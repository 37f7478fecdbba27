/*
 * When a Player-tagged collider enters, adds one to the game manager's key count, only once per
 * PlayerPrefs key named by mapAddKey, which is then flagged with 1.
 */
using UnityEngine;

public class AddKey : MonoBehaviour {

    int key;
    public string mapAddKey;

	// Use this for initialization
	void Start () {
        key = GameManager.Instance.KeyItem;
    }
	
	void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.tag == "Player" && PlayerPrefs.GetInt(mapAddKey) != 1 )
        {
            PlayerPrefs.SetInt(mapAddKey, 1);
            key = GameManager.Instance.KeyItem + 1;
            GameManager.Instance.SetKeyItem(key);
        }
    }
}
