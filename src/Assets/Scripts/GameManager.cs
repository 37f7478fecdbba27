using UnityEngine;

public class GameManager : PersistentSingleton<GameManager> {

	public int Points;
	public int Lifes;
	public int Coin;
	public int TimePlay;
	public string Level;
	public int numberDiamond;

	public int demEnemy;
	public int PointDemEnemy = 50;

	public bool _checkCheckPoint;
	public bool checkRetry;
	public bool checkActiveUiGameOver;

	protected MainCharacter _player;
	// the HUD last filled: each new scene's UIManager is filled once it is there
	private UIManager _hud;

	// the current scene's player: found again once the one of the previous scene is gone
	public MainCharacter Player
	{
		get
		{
			if (_player == null)
			{
				_player = FindObjectOfType<MainCharacter>();
			}
			return _player;
		}
	}

	// the keys are kept in PlayerPrefs "Key", which the world map spends directly
	public int KeyItem
	{
		get
		{
			return PlayerPrefs.GetInt ("Key");
		}
	}

	// the checkpoint reached in this level; cleared on the menu, the world map and in the shop
	public bool checkPoint
	{
		get
		{
			return _checkCheckPoint;
		}
		set
		{
			_checkCheckPoint = value;
		}
	}

	protected override void Awake () {
		base.Awake ();
		Reset ();
	}

	void Update () {
		if (UIManager.Instance != null && UIManager.Instance != _hud) {
			FillHud ();
		}
		// a row of stomps doubles the points until the player is back on the ground
		if (Player != null && Player._controller.State.IsGrounded) {
			demEnemy = 0;
			PointDemEnemy = 50;
		}
	}

	// takes the figures again from what the player's data keeps
	public void Reset () {
		DataPlayer.Instance.LoadData ();
		Points = DataPlayer.Instance.point;
		Lifes = DataPlayer.Instance.lifes;
		Coin = DataPlayer.Instance.coin;
		Level = DataPlayer.Instance.level;
		demEnemy = 0;
		PointDemEnemy = 50;
		if (UIManager.Instance != null) {
			FillHud ();
		}
	}

	void FillHud () {
		_hud = UIManager.Instance;
		_hud.RefreshPoints ();
		_hud.SetLifes (Lifes);
		_hud.SetCoin (Coin);
		_hud.SetTextKey (KeyItem);
	}

	public void AddPoints (int pointsToAdd) {
		Points += pointsToAdd;
		DataPlayer.Instance.WriteData ();
		if (UIManager.Instance != null) {
			UIManager.Instance.RefreshPoints ();
		}
	}

	public void AddLifes (int lifesToAdd) {
		Lifes += lifesToAdd;
		DataPlayer.Instance.WriteData ();
		if (UIManager.Instance != null) {
			UIManager.Instance.SetLifes (Lifes);
		}
	}

	public void AddCoin (int coinToAdd) {
		Coin += coinToAdd;
		DataPlayer.Instance.WriteData ();
		if (UIManager.Instance != null) {
			UIManager.Instance.SetCoin (Coin);
		}
	}

	public void SetKeyItem (int key) {
		PlayerPrefs.SetInt ("Key", key);
		if (UIManager.Instance != null) {
			UIManager.Instance.SetTextKey (key);
		}
	}

	public void SetTimePlay (int time) {
		TimePlay = time;
		if (UIManager.Instance != null) {
			UIManager.Instance.SetTime (time);
		}
	}

	public void UnPause () {
		Time.timeScale = 1f;
	}

	// the game stands still while a tutorial is shown
	public void ActiveTut (bool x) {
		if (x) {
			Time.timeScale = 0f;
		} else {
			UnPause ();
		}
	}
}
