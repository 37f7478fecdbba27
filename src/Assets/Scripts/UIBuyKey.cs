using UnityEngine;

public class UIBuyKey : MonoBehaviour {

	// Use this for initialization
	void Start () {
		SetActiveUIBuyKey (false);
	}

	// shows or hides the children of the buy-key panel
	public void SetActiveUIBuyKey (bool x) {
		for (int i = 0; i < transform.childCount; i++) {
			transform.GetChild (i).gameObject.SetActive (x);
		}
	}
}
