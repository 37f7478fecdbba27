using System;
using UnityEngine;

public class WordMap : MonoBehaviour {

	// the level nodes in their order: Level[0] is level 1 (LevelManager.soThuTuLevel)
	public GameObject[] Level;
	// the bonus nodes, that are played with a key
	public GameObject[] LevelBonus;
	private Transform player;

	// Use this for initialization
	void Start () {
		player = GameObject.FindGameObjectWithTag ("Player").transform;
		// the levels before "NumberUnlock" are cleared: blue, with the diamonds taken there
		int numberUnlock = PlayerPrefs.GetInt ("NumberUnlock");
		for (int i = 0; i < Level.Length && i + 1 < numberUnlock; i++) {
			MapLevel mapLevel = Level [i].GetComponent<MapLevel> ();
			mapLevel.Red = false;
			mapLevel.Yellow = false;
			mapLevel.Blue = true;
			mapLevel.SetNUmberDiamond (PlayerPrefs.GetInt (Convert.ToString (i + 1)));
		}
	}

	// plays the node the player stands on
	public void PlayGame () {
		for (int i = 0; i < Level.Length; i++) {
			HitPlay (Level [i]);
		}
		for (int j = 0; j < LevelBonus.Length; j++) {
			HitPlay (LevelBonus [j]);
		}
	}

	void HitPlay (GameObject point) {
		if (Mathf.Abs (point.transform.position.x - player.position.x) < 0.1f && Mathf.Abs (point.transform.position.y - player.position.y) < 0.1f) {
			point.GetComponent<MapLevel> ().HitPlay (true);
		}
	}

	// the nodes take again the colours they were given
	public void ResetPoint () {
		for (int i = 0; i < Level.Length; i++) {
			Level [i].GetComponent<MapLevel> ().Reset ();
		}
		for (int j = 0; j < LevelBonus.Length; j++) {
			LevelBonus [j].GetComponent<MapLevel> ().Reset ();
		}
	}
}
