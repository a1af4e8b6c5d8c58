/*
 * Runs the in-flight HUD and the end-of-game screens. Each frame in GamePlay mode it reads armour
 * and the current weapon icon from the player, or keeps looking for the player until one exists.
 * Pause, time over, game over and game complete each set the mode, deactivate the player and show
 * their screen; pause and time over also freeze time. Button handlers forward input straight to
 * the PlayerController. Level and GameManager reach this class through the static instance.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class GameUI : MonoBehaviour {

	public enum Mode
	{
		GamePlay,
		Pause,
		GameOver,
		GameComplete
	}

	
	public Text ScoresCount;
	public Text KillCount;


	public Text Armore;
	public Text Amo;
	public Text TimeLeft;
	public Text doubleRewardText;
	
	//place if any bomb
	public Image currentWeapon;

	public Slider speedSlider;
	
	
	public GameObject joystickControl;
	public GameObject TouchControl;
	public GameObject missionDescription;
	public GameObject gameoverScreen;
	public GameObject gamePauseSreen;
	public GameObject gameCompleteScreen;
	public GameObject timeOverScreen;
	public GUISkin skin;

	public Texture2D Logo;

	/// <summary>
	/// Only GamePlay drives the per-frame HUD; Pause, GameOver and GameComplete all leave it idle.
	/// </summary>
	public Mode mode = Mode.GamePlay;
	
	GameManager game;

	[HideInInspector]
	public PlayerController play;
	WeaponController weapon;

	public static GameUI instance;

	void Awake(){
		instance = GetComponent<GameUI> ();
	}
	
	public void ChangeControlUI(Constants.Control control)
	{
		// Picks the layout from the saved Constants.CurrentControl, so the choice must be stored
		// before this is called.
		if (Constants.CurrentControl == Constants.Control.Joystick) {
			joystickControl.SetActive (true);
			TouchControl.SetActive(false);
		}
		else
		{
			joystickControl.SetActive(false);
			TouchControl.SetActive (true);
		}
	}

	void Start () {
		
		game = (GameManager)FindObjectOfType (typeof(GameManager));
		play = (PlayerController)FindObjectOfType (typeof(PlayerController));
		
		// The player may spawn later; GamePlayUI looks it up again and sets the slider then.
		if (play) {
			weapon = play.GetComponent<WeaponController> ();
			setSpeedSlider ();
		}
		ChangeControlUI (Constants.CurrentControl);
	}

	
	void setSpeedSlider ()
	{
		// The slider takes its range and value from the jet's flight limits, so ChangeSpeed can
		// write the slider value back as the speed.
		speedSlider.minValue = play.flight.SpeedMin;
		speedSlider.maxValue = play.flight.SpeedMax;
		speedSlider.value = play.flight.Speed;
	}


	void Update () {

		if (mode == Mode.GamePlay) {
			GamePlayUI();
		}
		
	}
	public void GamePause()
	{
		mode = Mode.Pause;
		if(play)
		{
			play.Active = false;

		}

		if (IntegrationManager.Instance) {
			IntegrationManager.Instance.GamePausePanel ();
		}
		Time.timeScale = 0.0f;
		gamePauseSreen.SetActive (true);

	}

	void GamePlayUI () {
		
		// Escape pauses the game and skips the rest of this frame's HUD update.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			GamePause ();
			return;

		}
		if (play) {
			// Set on every frame, so the player becomes active again as soon as the mode returns
			// to GamePlay.
			play.Active = true;
		if (Armore) {
				Armore.text = play.GetComponent<DamageManager> ().HP.ToString ();
			}
			// An empty weapon list leaves the icon as it is.
			if (currentWeapon && weapon.WeaponLists.Length>0) {
				currentWeapon.sprite = weapon.WeaponLists [weapon.CurrentWeapon].Icon;
			}
		}else
		{
			play = (PlayerController)FindObjectOfType (typeof(PlayerController));
			if(play)
			{
				weapon = play.GetComponent<WeaponController>();
				setSpeedSlider ();
			}
		}
	}

	public void GameOverScreen()
	{
		mode = Mode.GameOver;
		if (play) {
			play.Active = false;
		}
		gameoverScreen.SetActive (true);


		if (IntegrationManager.Instance) {
			DealyAddDisplay ("GameOver", 0.5f);
		}
	}

	public void GameComplete()
	{
		mode = Mode.GameComplete;
		if (play) {
			play.Active = false;
		}
		// Stops the level's countdown so that time over cannot fire after completion.
		GameManager.instance.currentLevel.StopAllCoroutines ();
		doubleRewardText.text = GameManager.instance.currentLevel.LevelReward.ToString ();
		// The level reward goes into the saved cash as soon as the level completes, and the same
		// amount is shown on the double reward text.
		Constants.TotalCash += (int)GameManager.instance.currentLevel.LevelReward;

		DealyAddDisplay ("GameComplete", 0.5f);
	}


	void DealyAddDisplay(string addName, float Delay)
	{
		StartCoroutine (addDisplay (addName, Delay));
	}

	/// <summary>
	/// The first wait is in real time, so the game-over ad still follows a pause or time over that
	/// set the time scale to 0.
	/// </summary>
	IEnumerator addDisplay(string addName,float timeDelay)
	{
		yield return new WaitForSecondsRealtime (timeDelay);
		if (addName == "GameOver") {
		
			IntegrationManager.Instance.GameFailPanel ();
			IntegrationManager.Instance.UpdateAnalytics ("GameOver_Level" + Constants.levelNumber);

		}
		 else if (addName == "GameComplete") {
			gameCompleteScreen.SetActive (true);
			yield return new WaitForSeconds (timeDelay);
			RateUS_Popup.instance.CheckRateUS();
			IntegrationManager.Instance.GameCompletePanel ();
			IntegrationManager.Instance.UpdateAnalytics ("LevelComplete_Level" + Constants.levelNumber);
			// Time is frozen only after the complete screen, the rating check and the ad call.
			Time.timeScale = 0.0f;
		}

	}

	public void TimeOver()
	{
		mode = Mode.Pause;
		if (play) {
			play.Active = false;
		}
		Time.timeScale = 0.0f;
		timeOverScreen.SetActive (true);
	}
	
	public void SetTimeLeft(float time)
	{
		TimeLeft.text = time.ToString ();	
	}
	
	public void btnGyroscope()
	{
		play.btnGyroscope ();
	}
	public void ChangeView()
	{
		play.ChangeView ();
	}
	public void Simple_Control()
	{
		play.Simple_Control ();
	}

	public void Shoot()
	{
		play.Shoot ();
	}

	public void ChangeWeapon()
	{
		play.ChangeWeapon ();
	}

	public void TurnControll(float value)
	{
		play.TurnControll (value);
	}

	public void SpeedControll(float value)
	{
		play.SpeedControll (value);
	}
	
	public void SetAmmo(int Ammo)
	{
		// Writes through the static instance rather than through this object.
		instance.Amo.text = Ammo.ToString();
	}

	public void ChangeSpeed()
	{
		if(play)
			play.flight.Speed = speedSlider.value;

	}

	public void ShowDescription()
	{
		// Turning the panel off and on again re-runs OnEnable on it and its children each time a
		// description is shown.
		missionDescription.SetActive(false);
		missionDescription.SetActive(true);
	}
}
