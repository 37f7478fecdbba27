using UnityEngine;

public class StageClear : MonoBehaviour {

	// Use this for initialization
	void Start () {
		SetActiveChil (false);
	}

	// shows or hides the children of the stage-clear panel
	public void SetActiveChil (bool x) {
		for (int i = 0; i < transform.childCount; i++) {
			transform.GetChild (i).gameObject.SetActive (x);
		}
	}
}
