/*
 * Drives the main menu. It switches between the menu, level selection and character selection
 * screens, opens and closes popups, and mirrors the static Constants values for cash, sound, music
 * and control scheme in the UI. Awake stores the static instance, then Start runs Initialization,
 * which fills the cash text, level locks, level details and settings ticks. Level buttons write
 * Constants.levelNumber, which the detail texts use as an index into LevelsData. Store and exit
 * actions are handed to IntegrationManager.Instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainmeuManager : MonoBehaviour {

	public static MainmeuManager instance;

	//level selection elements
	[Header("Level Selection")]
	public GameObject btnLevelPlay;
	public Text levelHeading;
	public Text levelDescription;
	public Text levelTotalEnemies;
	public Text levelReward;
	public Text levelTime;
	/// <summary>
	/// Indexed by zero-based level number. Its length sets how many levels get a lock check, and
	/// any index given to btnSelectLevel must be below it.
	/// </summary>
	public LevelDescription []LevelsData;



	//Popups
	[Header("Popups")]
	public GameObject PopUp_PrivacyPolicy;
	public GameObject PopUp_Settings;
	public GameObject popup_Exit;
	public GameObject popup_Store;
	public GameObject popup_Loading;
	public GameObject popup_FreeCash;

	//Screens
	[Header("Screens")]
	public GameObject Screen_Mainmenu;
	public GameObject Screen_LevelSelection;
	public GameObject Screen_CharacterSelection;

	//UIElements
	[Header("General Elements")]
	[Header("UIElements")]
	public Text totalCashText;

	//settings UI elements
	[Header("Elements for Settings")]
	public Image soundTick;
	public Image musicTick;
	public Image TiltControlTick;
	public Image joystickControlTick;
	public Image buttunsControllTick;






	// Use this for initialization
	void Awake()
	{
		// Set in Awake so the static reference exists before Start methods run.
		instance=GetComponent<MainmeuManager>();
	}

	void Start () {
	
		Initialization ();
	}
	public void btnPrivacyPolicy()
	{
		PopUp_PrivacyPolicy.SetActive (true);
	}



	public void btnSettingsOpenPopup()
	{
		PopUp_Settings.SetActive (true);
	}

	public void btnMenuPlay()
	{
		Screen_Mainmenu.SetActive (false);
		Screen_LevelSelection.SetActive (true);

	}
	public void btnStore()
	{
		popup_Store.SetActive (true);
	}
	public void btnExit_Mainmenu()
	{
		popup_Exit.SetActive (true);
		
		IntegrationManager.Instance.ExitGamePanel();
	}

	/// <summary>
	/// Shows or hides each level's lock object and leaves Constants.levelNumber at the highest
	/// unlocked index. For example, if levels 0 to 2 are unlocked and 3 to 5 are locked,
	/// levelNumber ends at 2, and the heading reads "Level # 3". If every level is locked,
	/// levelNumber keeps its earlier value.
	/// </summary>
	void InitilizeLevel()
	{
		for (int i = 0; i <LevelsData.Length; i++) 
		{
			if (Constants.isLevellocked (i)) 
			{
				LevelsData [i].LockObject.SetActive (true);

			} else 
			{
				LevelsData [i].LockObject.SetActive (false);
				Constants.levelNumber = i;
			}


		}
		// Play is enabled here without its own lock check; the selected level is an unlocked one
		// whenever the loop found at least one.
		btnLevelPlay.SetActive (true);
		btnLevelPlay.GetComponent<Button> ().interactable = true;
		levelHeading.text = "Level # " + (Constants.levelNumber + 1).ToString ();
		levelDescription.text = LevelsData [Constants.levelNumber].description;
		levelTotalEnemies.text = "Enemies : " + LevelsData [Constants.levelNumber].totalEnemies;
		levelReward.text = "Reward : " + LevelsData [Constants.levelNumber].reward;
		levelTime.text = "Mission Time : " + LevelsData [Constants.levelNumber].timeToComplete;


	

	}



	/// <summary>
	/// The tapped index becomes the selected level even when that level is locked; only an unlocked
	/// level shows the play button.
	/// </summary>
	public void btnSelectLevel(int levelNumber)
	{
		Constants.levelNumber = levelNumber;

	
		//now here check that selected level is locked or not 

		if (Constants.isLevellocked(levelNumber)) 
		{

			btnLevelPlay.SetActive(false);

		} else 
		{

			btnLevelPlay.SetActive (true);

		}


		// The heading is one-based for display, so index 0 reads "Level # 1".
		levelHeading.text = "Level # " + (levelNumber + 1).ToString ();
		levelDescription.text = LevelsData [levelNumber].description;
		levelTotalEnemies.text = "Enemies : " + LevelsData [levelNumber].totalEnemies;
		levelReward.text = "Reward : " + LevelsData [levelNumber].reward;
		levelTime.text = "Mission Time : " + LevelsData [levelNumber].timeToComplete;
		
		
	}

	public void btnPlay_LevelSelection()
	{
		Screen_LevelSelection.SetActive (false);
		Screen_CharacterSelection.SetActive (true);

	}
	public void btnBack_LevelSelection()
	{
		Screen_LevelSelection.SetActive (false);
		Screen_Mainmenu.SetActive (true);

	}

	public void setTotalCash()
	{
		totalCashText.text = Constants.TotalCash.ToString ();

	}

	/// <summary>
	/// Each step reads the current static Constants values, so the UI matches whatever they hold
	/// when Start runs.
	/// </summary>
	public void Initialization()
	{
		setTotalCash ();
		InitilizeLevel ();
		initilize_SettingPopup ();

	}
	public void purchase_NonConsumable(string id)
	{
		IntegrationManager.Instance.Purchase_NonConsumable (id);
	}

	public void PrivcyPolicy_btnYes()
	{
		Application.OpenURL ("http://studio.example/privacy/");
		PopUp_PrivacyPolicy.SetActive (false);

	}
	public void PrivcyPolicy_btnNo()
	{
		PopUp_PrivacyPolicy.SetActive (false);
	}



	/// <summary>
	/// The three control buttons act as a radio group: each shows only its own tick and stores the
	/// matching scheme in Constants.CurrentControl.
	/// </summary>
	public void btnSettings_JoyStickControl()
	{
		
		TiltControlTick.enabled = false;
		joystickControlTick.enabled = true;
		buttunsControllTick.enabled = false;
		Constants.CurrentControl = Constants.Control.Joystick;
	}

	public void btnSettings_buttonControll()
	{
		
		TiltControlTick.enabled = false;
		joystickControlTick.enabled = false;
		buttunsControllTick.enabled = true;
		Constants.CurrentControl = Constants.Control.Buttons;

	}
	public void btnSettings_TltControll()
	{
		
		TiltControlTick.enabled = true;
		joystickControlTick.enabled = false;
		buttunsControllTick.enabled = false;
		Constants.CurrentControl = Constants.Control.Tilt;
	}
	public void btnSettings_Music()
	{
		
		Constants.Music = !Constants.Music;
		musicTick.enabled = Constants.Music;

	}
	public void btnSettings_Sound()
	{

		Constants.Sound = !Constants.Sound;
		soundTick.enabled =  Constants.Sound;
	}
	public void btnSettings_btnBack()
	{
		PopUp_Settings.SetActive (false);
	}
	void initilize_SettingPopup()
	{

		musicTick.enabled = Constants.Music;
		soundTick.enabled =  Constants.Sound;
	
		// All control ticks are cleared first so that at most one ends up shown; a CurrentControl
		// outside the three checked values leaves none ticked.
		TiltControlTick.enabled = false;
		joystickControlTick.enabled = false;
		buttunsControllTick.enabled = false;
		

		if (Constants.CurrentControl == Constants.Control.Tilt) 
		{
			TiltControlTick.enabled = true;
		} else if (Constants.CurrentControl == Constants.Control.Buttons) 
		{
			buttunsControllTick.enabled = true;
		} else if (Constants.CurrentControl == Constants.Control.Joystick) 
		{
			joystickControlTick.enabled = true;
		}

	}
	public void btnPolicy_no()
	{
		PopUp_PrivacyPolicy.SetActive (false);

	}
	public void btnPolicy_Yes()
	{
		Application.OpenURL ("http://studio.example/privacy/");
		PopUp_PrivacyPolicy.SetActive (false);
	}

	public void btnExit_Yes()
	{
		Application.Quit ();
	}
	public void btnExit_No()
	{
		popup_Exit.SetActive (false);
	}
	public void btnRateUsClick()
	{		
			
		RateUS_Popup.instance.btnRateClick ();
			

	}

	public void freeCashButton(){
		// Each tap creates a new copy of the prefab. Passing false to SetParent keeps the copy's
		// local position, rotation and scale instead of its world placement under this menu.
		GameObject freeCash = Instantiate (popup_FreeCash) as GameObject;
		freeCash.GetComponent<RectTransform>().SetParent (gameObject.transform, false);

		freeCash.name = "FreeCash";
	}


	/// <summary>
	/// Per-level data filled in the Inspector. The detail panel shows description, totalEnemies,
	/// reward and timeToComplete, and LockObject is toggled by the lock check.
	/// </summary>
	[System.Serializable]
	public class LevelDescription
	{
		public string Level_Number;
		public string description;
		public int totalEnemies;
		public int reward;
		public int timeToComplete;
		public GameObject LockObject;

	}



}
