using UnityEngine;

public class UIBuy5Lifes : MonoBehaviour {

	// Use this for initialization
	void Start () {
		SetActiveUIBuy5Lifes (false);
	}

	// shows or hides the children of the buy-5-lives panel
	public void SetActiveUIBuy5Lifes (bool x) {
		for (int i = 0; i < transform.childCount; i++) {
			transform.GetChild (i).gameObject.SetActive (x);
		}
	}
}
