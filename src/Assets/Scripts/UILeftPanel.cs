/*
 * Each frame, switches the left HUD panel between world-map mode and the other scenes, based on
 * UIManager's atMenu and atWorldMap flags. On the world map it hides the diamonds, head marker,
 * world text and distance bar, and shows the key icon and count. Elsewhere it only hides the key
 * items.
 */
using UnityEngine;
using UnityEngine.UI;

public class UILeftPanel : MonoBehaviour {

	public GameObject Diamond1;
	public GameObject Diamond2;
	public GameObject Diamond3;
	public Image HeadWhite;
	public Text textWorld;
	public Image DistanceBar;
	public Image imageKey;
	public Text textKey;

	// Use this for initialization
	void Start () {

	}

	// Update is called once per frame
	void Update () {
		if ( !UIManager.Instance.atMenu && UIManager.Instance.atWorldMap) {
			Diamond1.SetActive (false);
			Diamond2.SetActive (false);
			Diamond3.SetActive (false);
			HeadWhite.GetComponent<Image> ().enabled = false;
			textWorld.GetComponent<Text> ().enabled = false;
			DistanceBar.GetComponent<Image> ().enabled = false;
			imageKey.GetComponent<Image> ().enabled = true;
			textKey.GetComponent<Text> ().enabled = true;
		} else {
			imageKey.GetComponent<Image> ().enabled = false;
			textKey.GetComponent<Text> ().enabled = false;
		}
	}
}
