/*
 * Central HUD controller for a scene. The inspector flags atShop, atWorldMap, atMenu and bonusMap
 * pick which panels Awake shows. In play levels, FixedUpdate runs a one-second countdown through
 * Invoke, and when it reaches zero it either kills the player or opens the time-out panel.
 * FixedUpdate also slides a head marker along a progress bar in proportion to the player's x
 * between StartLevel and EndLevel. The remaining methods format GameManager values into HUD text,
 * or forward show and hide requests to child panel components.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;

public class UIManager : MonoBehaviour {

	public GameObject ButtonPause;
	public GameObject TimeSplash;
	public GameObject LeftPanel;
	public GameObject RightPanel;
	public GameObject RightUpPanel;
	public GameObject LeftUpPanel;
	public GameObject WorldMapPanel;

	public Text LevelText;
	public Text LifesText;
	public Text CoinText;
	public Text PointsText;
	public Text TimeText;
	public Image HeadWhite;

	public GameObject UIDiamond1;
	public GameObject UIDiamond2;
	public GameObject UIDiamond3;

	public GameObject mStageClear;
	public GameObject UIGameOver;
	public GameObject UISetting;
	public GameObject UIQuitGame;
	public Image BlackImage;

	/// <summary>
	/// Cached by Instance after the first lookup.
	/// </summary>
	protected static UIManager _instance;

	public bool atWorldMap;

	public GameObject UITutorial;
	public GameObject UIMenu;
	public GameObject UIQuitGamePlay;
	public GameObject UIHeart;
	public GameObject UIPlayerDie;
	public GameObject UIShop;
	public GameObject UIBuy5Lifes;
	public GameObject UIUpdateLevel;
	public Text textKey;
	public GameObject UIBuyKey;
	public bool pauseGame;
	public Image HeadWhite1;
	public GameObject StartLevel;
	public GameObject EndLevel;
	private Transform _player;
	private Vector3 _lastPosition;
	public bool activeTime = true;
	public int time = 300;
	private bool checkTime;
	private Vector3 startPosPlayer;
	public bool atMenu;
	private Vector3 StartPosHead;
	public bool atShop;
	private GameObject _camera;
	public bool bonusMap;
	public GameObject UITimeOut;
	private bool finishLevel;
	private bool endTime;
	public GameObject BackGroundHealth;
	private bool checkimage;
	private bool checkimage2;

	/// <summary>
	/// Gets the current instance of the UIManager
	/// </summary>
	public static UIManager Instance
	{
		// Lazily finds the first UIManager in the loaded scene and caches it. The result is null
		// when the scene has none.
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType<UIManager>();
			}
			return _instance;
		}
	}

	/// <summary>
	/// Each text is null-checked, so scenes that leave some HUD texts unassigned still work.
	/// </summary>
	public void SetHBUIActive( bool state)
	{
		if(LevelText!=null)
			LevelText.GetComponent<Text>().enabled = state;
		if(LifesText!=null)
			LifesText.enabled = state;
		if(CoinText!=null)
			CoinText.enabled = state;
		if(PointsText!=null)
			PointsText.enabled = state;
		if(TimeText!=null)
			TimeText.GetComponent<Text>().enabled = state;
	}

	public virtual void SetTimeSplash( bool state)
	{
		if(TimeSplash!=null)
			TimeSplash.SetActive(state);
	}

	public virtual void RefreshPoints()
	{
		if(PointsText!=null)
		{
			// The "00000000" format pads to eight digits, so 1234 becomes "Score : 00001234".
			PointsText.text = "Score : " + PersistentSingleton<GameManager> .Instance.Points.ToString("00000000");
		}
	}

	public virtual void SetLevelName(string name)
	{
		if(LevelText!=null)
		{
			LevelText.text = "World : "+name;
		}
	}

	public void SetLifes( int n)
	{
		if( LifesText != null) {
			// The value is read from GameManager; 3 lives shows " x 3".
			LifesText.text = " x "+ PersistentSingleton<GameManager> .Instance.Lifes ;
		}
	}

	public void SetCoin( int n)
	{
		if( CoinText != null) {
			// The "00" format gives at least two digits, so 7 coins shows "x 07".
			CoinText.text = "x "+ PersistentSingleton<GameManager> .Instance.Coin.ToString ("00");
		}
	}

	public void SetTextKey( int n)
	{
		if (textKey != null) {
			textKey.text = "x" + PersistentSingleton<GameManager>.Instance.KeyItem.ToString ("00");
		}
	}
		
	/// <summary>
	/// Unlike the single setters, this has no null checks, so all five text fields must be assigned
	/// before calling it.
	/// </summary>
	public void Refresh()
	{
		PointsText.text = "Score : " + PersistentSingleton<GameManager> .Instance.Points.ToString("00000000");
		LifesText.text = "x " + PersistentSingleton<GameManager> .Instance.Lifes ;
		CoinText.text = "x " + PersistentSingleton<GameManager> .Instance.Coin.ToString ("00");
		// The "000" format pads the time, so 95 shows "095".
		TimeText.text = "" + PersistentSingleton<GameManager> .Instance.TimePlay.ToString ("000");
		textKey.text = "x" + PersistentSingleton<GameManager>.Instance.KeyItem.ToString ("00");
	}

	/// <summary>
	/// The displayed number comes from GameManager.TimePlay. The time argument only decides whether
	/// to flicker: below 30 and not paused, each call starts another Flicker.
	/// </summary>
	public void SetTime( float time)
	{
		if (TimeText.text != null) {
			TimeText.text = "" + PersistentSingleton<GameManager> .Instance.TimePlay.ToString ("000");
			if (time < 30 && !pauseGame) {
				StartCoroutine ("Flicker");
			}
		}
	}

	/// <summary>
	/// Awake runs before Start. Shop mode wins over world-map mode and clears atWorldMap, so the
	/// later checks treat the scene as a shop only.
	/// </summary>
	void Awake () {
		if (atShop) {
			atWorldMap = false;
			LeftPanel.SetActive (false);
			RightPanel.SetActive (false);
			RightUpPanel.SetActive (false);
			LeftUpPanel.SetActive (false);
			WorldMapPanel.SetActive (false);
			UIMenu.SetActive (false);
			if (UIShop != null) {
				UIShop.SetActive (true);
			}
		} else {
			if (UIShop != null) {
				UIShop.SetActive (false);
			}
			if (atWorldMap) {
				SetWorldMapUI (true);
			} else {
				SetWorldMapUI (false);
			}
		}
	}

	// Use this for initialization
	void Start () {
		if(UIHeart != null){
			UIHeart.SetActive (false);
		}
		// Only play levels cache the player and the start positions that FixedUpdate's progress
		// bar needs. If the player lacks a Controller, the return ends Start here, which also
		// skips the ad, checkpoint and lives handling below.
		if (!atWorldMap && !atShop) {
			_player = PersistentSingleton<GameManager>.Instance.Player.transform;
			if (_player.GetComponent<Controller> () == null)
				return;
			_lastPosition = _player.position;
			startPosPlayer =  _player.position;
			StartPosHead = HeadWhite1.rectTransform.localPosition;
			_camera = GameObject.FindGameObjectWithTag("MainCamera");

		} 
		// The banner is shown on the map or menu unless NoAds has been saved as 1.
		if (Instance.atWorldMap || Instance.atMenu) {
			if (PlayerPrefs.GetInt ("NoAds") != 1) {
				GoogleMobileAdsScript.ShowBanner ();
			} 
		}
		if (Instance.atWorldMap || Instance.atMenu || Instance.atShop ) {
			PersistentSingleton<GameManager>.Instance.checkPoint = false;
		}
		// Entering a scene with no lives left resets the run. It uses the same
		// Boss-to-NumberUnlock table as UIGameOver.ClickBackToMenu, for example Boss 2 gives 12,
		// restores three lives and resets GameManager.
		if (PersistentSingleton<GameManager> .Instance.Lifes <= 0) {
			if (PlayerPrefs.GetInt ("Boss") == 0) {
				PlayerPrefs.SetInt ("NumberUnlock", 1);
			} else if (PlayerPrefs.GetInt ("Boss") == 1) {
				PlayerPrefs.SetInt ("NumberUnlock", 6);
			} else if (PlayerPrefs.GetInt ("Boss") == 2) {
				PlayerPrefs.SetInt ("NumberUnlock", 12);
			} else if (PlayerPrefs.GetInt ("Boss") == 3) {
				PlayerPrefs.SetInt ("NumberUnlock", 18);
			} else if (PlayerPrefs.GetInt ("Boss") == 4) {
				PlayerPrefs.SetInt ("NumberUnlock", 24);
			} else if (PlayerPrefs.GetInt ("Boss") == 5) {
				PlayerPrefs.SetInt ("NumberUnlock", 30);
			}
			PlayerPrefs.SetInt ("StatusPlayer", 0);
			PlayerPrefs.SetInt ("PointPlaying", 0);
			PlayerPrefs.SetInt ("Lifes", 3);
			PlayerPrefs.SetInt ("Coin", 0);
			PersistentSingleton<GameManager> .Instance. Reset ();
		}
			
	}

	/// <summary>
	/// The world map and the shop have no timer or progress bar.
	/// </summary>
	void FixedUpdate(){
		if (atWorldMap || atShop ) {
			return;
		}
		// checkTime stays true until Time() runs one second later, so time falls by one about each
		// second even though FixedUpdate runs many times in that span. If activeTime is false,
		// checkTime is never cleared, so the countdown and the SetTimePlay updates stop after the
		// first pass.
		if (PersistentSingleton<GameManager> .Instance.Player != null && !PersistentSingleton<GameManager> .Instance.Player.BehaviorState.IsDead && !PersistentSingleton<GameManager> .Instance.Player.BehaviorState.Burn && time >= 0 && !checkTime && !finishLevel) {
			checkTime = true;
			PersistentSingleton<GameManager> .Instance.SetTimePlay (time);
			if (activeTime) {
				Invoke ("Time", 1f);
			}
		}
		// endTime makes the time-out handling run once. A normal level kills the player, while a
		// bonus map freezes movement and jumping and shows the time-out panel instead.
		if (time <= 0 && !finishLevel && !endTime  && !bonusMap ) {
			endTime = true;
			PersistentSingleton<GameManager>.Instance.Player.EnemyKillPlayer ();
		}
		if (time <= 0 && !finishLevel && !endTime  && bonusMap ) {
			PersistentSingleton<GameManager>.Instance.Player.BehaviorState.CanMoveFreely = false;
			PersistentSingleton<GameManager>.Instance.Player.BehaviorState.CanJump = false;
			endTime = true;
			UITimeOut.GetComponent<UITimeOut>().SetActiveUITimeOut(true);
		}
		// Without both level markers, the progress bar is skipped.
		if ( EndLevel == null || StartLevel == null) {
			return;
		}
		// temp is the player's x movement since the last recorded position. The marker moves by
		// temp divided by the level length, times 135.5, so the full bar spans 135.5 UI units. For
		// a 270-unit level, a 2-unit step moves the marker about 1.0.
		float temp = ( _player.position - _lastPosition).x;
		if (Mathf.Abs (temp) > 0 && _player.transform.position.x > startPosPlayer.x && _player.transform.position.x < EndLevel.transform.position.x)
		{
			HeadWhite1.rectTransform.localPosition = new Vector3 (HeadWhite1.rectTransform.localPosition.x + temp
				/ Mathf.Abs (EndLevel.transform.position.x - StartLevel.transform.position.x)
				* 135.5f, HeadWhite1.rectTransform.localPosition.y, HeadWhite1.rectTransform.localPosition.z);
			// While the player is not past StartLevel, the reference position snaps to StartLevel,
			// so the next step is measured from there.
			if (_player.position.x - StartLevel.transform.position.x > 0) {
				_lastPosition = _player.position;
			} else {
				_lastPosition = StartLevel.transform.position;
			}
		} else {
			// Outside the tracked range the marker is not moved step by step. Behind the start, it
			// resets to its initial position; past EndLevel, it is pinned at x 89.5.
			if (_player.transform.position.x < startPosPlayer.x) {
				HeadWhite1.rectTransform.localPosition = new Vector3 (StartPosHead.x, StartPosHead.y, StartPosHead.z);
			}
			else if (_player.transform.position.x > EndLevel.transform.position.x) {
				HeadWhite1.rectTransform.localPosition = new Vector3 (89.5f, StartPosHead.y, StartPosHead.z);
			}
		}
	}

	/// <summary>
	/// Sets finishLevel, which stops the timer from re-arming and blocks the time-out branches in
	/// FixedUpdate. Nothing here clears it.
	/// </summary>
	public void SetEndLevel( bool x){
		finishLevel = true;
	}

	/// <summary>
	/// Called by name through Invoke("Time"); it decrements the countdown and lets FixedUpdate
	/// schedule the next tick.
	/// </summary>
	void Time () {
		time--;
		checkTime = false;
	}

	/// <summary>
	/// Places a diamond icon on the bar with the same 135.5 scale used for the head marker, offset
	/// by -39.5 for diamond 1 and -39 for the others. A diamond halfway through the level lands at
	/// -39.5 + 67.75 = 28.25. It needs both markers set and at different x, and any i outside 1–3
	/// does nothing.
	/// </summary>
	public void SetPosDiamond(int i, Vector3 pos){
		if (i == 1) {
			UIDiamond1.GetComponent<RectTransform>().localPosition = new Vector3(-39.5f + (pos.x - StartLevel.transform.position.x) *135.5f / (EndLevel.transform.position.x - StartLevel.transform.position.x),UIDiamond1.GetComponent<RectTransform>().localPosition.y, UIDiamond1.GetComponent<RectTransform>().localPosition.z);

		}
		if (i == 2) {
			UIDiamond2.GetComponent<RectTransform>().localPosition = new Vector3(-39f + (pos.x - StartLevel.transform.position.x) *135.5f / (EndLevel.transform.position.x - StartLevel.transform.position.x),UIDiamond2.GetComponent<RectTransform>().localPosition.y, UIDiamond2.GetComponent<RectTransform>().localPosition.z);

		}
		if (i == 3) {
			UIDiamond3.GetComponent<RectTransform>().localPosition = new Vector3(-39f + (pos.x - StartLevel.transform.position.x) *135.5f / (EndLevel.transform.position.x - StartLevel.transform.position.x),UIDiamond3.GetComponent<RectTransform>().localPosition.y, UIDiamond3.GetComponent<RectTransform>().localPosition.z);

		}
	}

	/// <summary>
	/// Sets state on the matching icon's UiDiamondIcon component; values other than 1–3 are
	/// ignored.
	/// </summary>
	public void SetUIDiamond(int i){
		if (i == 1) {
			UIDiamond1.GetComponent<UiDiamondIcon> ().state = true;
		}
		if(i == 2){
			UIDiamond2.GetComponent<UiDiamondIcon> ().state = true;
		}
		if(i == 3){
			UIDiamond3.GetComponent<UiDiamondIcon> ().state = true;
		}
	}

	/// <summary>
	/// Runs one white-then-red cycle over about one second and leaves the text red. Repeated
	/// SetTime calls under 30 start new cycles.
	/// </summary>
	protected virtual IEnumerator Flicker()
	{
			
		TimeText.GetComponent<Text> ().color = Color.white;
		yield return new WaitForSeconds (0.5f);
		TimeText.GetComponent<Text> ().color = Color.red;
		yield return new WaitForSeconds (0.5f);

	}

	/// <summary>
	/// Shows the stage-clear panel, hides the side HUD panels and has LevelManager turn off the
	/// background sound.
	/// </summary>
	public void SetActiveStageClear(bool i){
		mStageClear.GetComponent<StageClear> ().SetActiveChil (i);
		LevelManager.Instance.TurnOffSoundBackGround (true);
		LeftPanel.SetActive (false);
		RightPanel.SetActive (false);
	}

	/// <summary>
	/// Ignored on menu and world-map scenes, so the game-over screen only appears in play levels.
	/// </summary>
	public void SetActiveUIGameOver(bool i){
		if (Instance.atMenu || Instance.atWorldMap) {
			return;
		}
		UIGameOver.GetComponent<UIGameOver> ().SetActiveUI (i);
		LeftPanel.SetActive (false);
		RightPanel.SetActive (false);
	}

	public void SetActiveUISetting(bool i){
		UISetting.GetComponent<UISetting> ().SetActiveUI (i);
	}

	public void SetActiveUIQuitGame(bool i){
		UIQuitGame.GetComponent<UIQuitGame> ().SetActiveUI (i);
	}

	public void SetActiveUIQuitGamePlay(bool i){
		UIQuitGamePlay.GetComponent<UIQuitGamePlay> ().SetActiveUI (i);
	}

	public void SetActiveUIButtonPause(bool i){
		ButtonPause.SetActive (i);
	}

	public void SetActiveUIHeart( bool i){
		UIHeart.SetActive (i);
	}

	public void SetActiveUIPlayerDie(bool i){
		UIPlayerDie.GetComponent<UIPlayerDie> ().SetActiveUIPlayerDie (true);
	}

	public void SetHealth(float i){
		BackGroundHealth.GetComponent<UIHeart> ().SetHealth (i);
	}

	public void SetActiveUITimeOut( bool x){
		UITimeOut.GetComponent<UITimeOut> ().SetActiveUITimeOut (x);
	}

	/// <summary>
	/// The offer to buy five lives is not shown in the shop or on the world map.
	/// </summary>
	public void SetActiveUIBuy5Lifes( bool x){
		if (Instance.atShop || Instance.atWorldMap) {
			return;
		}
		UIBuy5Lifes.GetComponent<UIBuy5Lifes> ().SetActiveUIBuy5Lifes (true);
	}

	public void SetActiveUIUpdateLevel(bool x){
		UIUpdateLevel.GetComponent<UIUpdateLevel>().SetActiveUIUpdateLevel( x);
	}

	public void SetActiveUIBuyKey(bool x){
		UIBuyKey.GetComponent<UIBuyKey> ().SetActiveUIBuyKey (x);
	}

	/// <summary>
	/// Raises the overlay's alpha from 0 to 255 in steps of 5, which is 52 steps at 0.02 seconds
	/// each, or at least about one second. checkimage blocks another fade-in until this one ends.
	/// </summary>
	IEnumerator SetActiveBlackImageUp(){
		for (int i = 0; i <= 255; i += 5) {
			Color32 color32 = new Color32 (255, 255, 255, Convert.ToByte (i));
			BlackImage.GetComponent<Image> ().color = color32;
			yield return new WaitForSeconds (0.02f);
		}
		checkimage = false;

	}

	/// <summary>
	/// Mirrors the fade-in from 255 down to 0. The Image stays enabled at alpha 0.
	/// </summary>
	IEnumerator SetActiveBlackImageDown(){
		for (int i = 255; i > -1; i -= 5) {
			Color32 color32 = new Color32 (255, 255, 255, Convert.ToByte (i));
			BlackImage.GetComponent<Image> ().color = color32;
			yield return new WaitForSeconds (0.02f);
		}
		checkimage2 = false;
	}

	/// <summary>
	/// Fade-in and fade-out use separate flags, so each flag only blocks repeats of its own
	/// direction.
	/// </summary>
	public void SetActiveUIBlackImage(bool x){
		if (x) {
			BlackImage.enabled = true;
			if (!checkimage) {
				checkimage = true;
				StartCoroutine ("SetActiveBlackImageUp");
			}
		} else {
			if (!checkimage2) {
				checkimage2 = true;
				StartCoroutine ("SetActiveBlackImageDown");
			}
		}
	}

	/// <summary>
	/// For map scenes, the gameplay panels are hidden: the menu scene shows only UIMenu, and the
	/// world map shows its panel plus LeftUpPanel. For play levels, the side and top panels are
	/// shown and the map and menu are hidden.
	/// </summary>
	public void SetWorldMapUI( bool worldMap){
		if (worldMap) {
			LeftPanel.SetActive(false);
			RightPanel.SetActive(false);
			RightUpPanel.SetActive(false);
			if (atMenu) {
				LeftUpPanel.SetActive (false);
				UIMenu.SetActive (true);
				WorldMapPanel.SetActive (false);
			} else {
				UIMenu.SetActive (false);
				WorldMapPanel.SetActive (true);
				LeftUpPanel.SetActive (true);
			}

		}else{
			WorldMapPanel.SetActive(false);
			LeftPanel.SetActive (true);
			LeftUpPanel.SetActive (true);
			RightPanel.SetActive(true);
			RightUpPanel.SetActive(true);
			UIMenu.SetActive (false);
		}
	}

	/// <summary>
	/// Both tutorial openers set pauseGame, which also stops SetTime's flicker, and hide the side
	/// panels. Nothing here clears pauseGame.
	/// </summary>
	public void SetActiveUITutorial(bool x){
		pauseGame = true;
		UITutorial.SetActive (true);
		UITutorial.GetComponent<UITutorial> ().SetActiveTutirial (true);
		Instance.TurnOnOffTutorial (false);
	}

	public void SetHelpUITutorial(bool x){
		pauseGame = true;
		UITutorial.SetActive (true);
		UITutorial.GetComponent<UITutorial> ().SetHelpTutorial (true);
		Instance.TurnOnOffTutorial (false);
	}

	/// <summary>
	/// Unlike the two methods above, this leaves the side panels as they are.
	/// </summary>
	public void SetSpriteTutorial(int i){
		pauseGame = true;
		UITutorial.SetActive (true);
		UITutorial.GetComponent<UITutorial> ().SetSpriteTutorial (i);

	}

	public void TurnOnOffTutorial(bool x){
		// On the world map, the side panels stay hidden whatever x is.
		if (atWorldMap) {
			LeftPanel.SetActive (false);
			RightPanel.SetActive (false);
		} else {
			LeftPanel.SetActive (x);
			RightPanel.SetActive (x);
		}
	}

}
