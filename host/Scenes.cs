// The three scenes, built in code from the game's scripts as Unity would load them: placeholder
// sprites, blank art, each public field wired and each button calling its handler by name.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class Program {

	/// <summary>
	/// Each entry is a jet's name, price and top speed. The array index is the jet number shown in
	/// the menu, and the gameplay scene builds its Players in the same order.
	/// </summary>
	static (string name, int price, int speed)[] Jets = { ("Falcon", 0, 80), ("Hawk", 1000, 100), ("Eagle", 3000, 120) };
	/// <summary>
	/// Entry i is the time and reward of level i + 1. The menu and the gameplay scene both read
	/// this array, so their level data stay in step.
	/// </summary>
	static (int time, int reward)[] Missions = { (60, 500), (90, 1000), (120, 1500) };

	/// <summary>
	/// The splash canvas holds its loading screen inactive until shown. IntegrationManager is a
	/// root object, and its own Awake keeps it across later scene loads.
	/// </summary>
	static void SplashScene ()
	{
		GameObject canvas = Obj ("Splash");
		Splash splash = canvas.AddComponent<Splash> ();
		splash.loadingObj = LoadingScreen (canvas);
		// Each button calls its target's method by name through reflection at click time, so the
		// name must match a public method of Splash.
		Btn ("TapToContinue", canvas, splash, "TapToContinue");
		Obj ("IntegrationManager", null, true, typeof(IntegrationManager));
	}

	static void MenuScene ()
	{
		GameObject canvas = Obj ("Menu");
		MainmeuManager menu = canvas.AddComponent<MainmeuManager> ();
		menu.totalCashText = Txt ("Cash", canvas);

		// The main menu screen starts active, while every other screen and popup below is created
		// inactive.
		GameObject main = menu.Screen_Mainmenu = Obj ("MainMenu", canvas);
		Btn ("Play", main, menu, "btnMenuPlay");
		Btn ("Settings", main, menu, "btnSettingsOpenPopup");
		Btn ("Privacy", main, menu, "btnPrivacyPolicy");
		Btn ("Store", main, menu, "btnStore");
		Btn ("Exit", main, menu, "btnExit_Mainmenu");
		Btn ("RateUs", main, menu, "btnRateUsClick");
		Btn ("GetFreeCash", main, menu, "freeCashButton");
		// The product id is the single argument passed to purchase_NonConsumable.
		Btn ("UnlockAll", main, menu, "purchase_NonConsumable", "unlock_all");

		GameObject levels = menu.Screen_LevelSelection = Obj ("LevelSelection", canvas, false);
		// For i = 0 this gives level "1" with 2 enemies, a reward of 500 and 60 seconds, which
		// matches the 2 enemies that LevelObject places in the gameplay level.
		menu.LevelsData = Missions.Select ((m, i) => new MainmeuManager.LevelDescription {
			Level_Number = (i + 1).ToString (),
			description = "Fly to the waypoint, then shoot down " + (i + 2) + " enemy jets.",
			totalEnemies = i + 2,
			reward = m.reward,
			timeToComplete = m.time,
			LockObject = Obj ("Lock" + (i + 1), Btn ("Level" + (i + 1), levels, menu, "btnSelectLevel", i).gameObject)
		}).ToArray ();
		menu.levelHeading = Txt ("Heading", levels);
		menu.levelDescription = Txt ("Description", levels);
		menu.levelTotalEnemies = Txt ("Enemies", levels);
		menu.levelReward = Txt ("Reward", levels);
		menu.levelTime = Txt ("Time", levels);
		// The play button is kept as its GameObject, not as the Button component.
		menu.btnLevelPlay = Btn ("LevelPlay", levels, menu, "btnPlay_LevelSelection").gameObject;
		Btn ("Back", levels, menu, "btnBack_LevelSelection");

		GameObject jets = menu.Screen_CharacterSelection = Obj ("JetSelection", canvas, false);
		CharacterSelection selection = jets.AddComponent<CharacterSelection> ();
		// jetNumber is the zero-based index as a string. Each jet object is an empty child, and
		// its specs text shows the top speed from Jets.
		selection.jets = Jets.Select ((j, i) => new CharacterSelection.Jet {
			jetNumber = i.ToString (),
			JetName = j.name,
			Jetprice = j.price,
			jetObject = Obj (j.name, jets),
			jetSpecs = Txt (j.name + "Specs", jets, "Top speed " + j.speed).gameObject
		}).ToArray ();
		selection.jetNameText = Txt ("JetName", jets);
		selection.jetPriceText = Txt ("JetPrice", jets);
		selection.btnPlay = Btn ("JetPlay", jets, selection, "btn_Play").gameObject;
		selection.btnBuy = Btn ("Buy", jets, selection, "btn_Buy").gameObject;
		// Next and Previous share btnArrow and differ only in the step passed, +1 or -1.
		Btn ("Next", jets, selection, "btnArrow", 1);
		Btn ("Previous", jets, selection, "btnArrow", -1);
		Btn ("Back", jets, selection, "btnBack_CharacterSelection");

		GameObject privacy = menu.PopUp_PrivacyPolicy = Obj ("PrivacyPopup", canvas, false);
		Btn ("Yes", privacy, menu, "PrivcyPolicy_btnYes");
		Btn ("No", privacy, menu, "PrivcyPolicy_btnNo");

		GameObject settings = menu.PopUp_Settings = Obj ("SettingsPopup", canvas, false);
		menu.soundTick = Tick ("Sound", settings, menu, "btnSettings_Sound");
		menu.musicTick = Tick ("Music", settings, menu, "btnSettings_Music");
		menu.TiltControlTick = Tick ("TiltControl", settings, menu, "btnSettings_TltControll");
		menu.joystickControlTick = Tick ("JoystickControl", settings, menu, "btnSettings_JoyStickControl");
		menu.buttunsControllTick = Tick ("ButtonsControl", settings, menu, "btnSettings_buttonControll");
		Btn ("SettingsBack", settings, menu, "btnSettings_btnBack");

		// The exit popup also carries QuitGame_Manager, whose game buttons pass their link to
		// OpenLink.
		GameObject exit = menu.popup_Exit = Obj ("ExitPopup", canvas, false, typeof(QuitGame_Manager));
		QuitGame_Manager quit = exit.GetComponent<QuitGame_Manager> ();
		quit.Games = new [] { "Game1", "Game2" }.Select (n => Btn (n, exit, quit, "OpenLink", "http://studio.example/" + n).gameObject).ToArray ();
		Btn ("Yes", exit, menu, "btnExit_Yes");
		Btn ("No", exit, menu, "btnExit_No");

		GameObject storePopup = menu.popup_Store = Obj ("StorePopup", canvas, false, typeof(Store));
		Store store = storePopup.GetComponent<Store> ();
		Btn ("Cash5000", storePopup, store, "Buy_Consumeable", "cash_5000");
		Btn ("UnlockAllLevels", storePopup, store, "Buy_NonConsumable", "unlock_all");
		Btn ("UnlockAllJets", storePopup, store, "Buy_NonConsumable", "unlock_all_jets");
		// The back button passes the store popup's own GameObject as its argument.
		Btn ("StoreBack", storePopup, store, "btnBack", storePopup);

		// The menu's loading popup is an inactive LoadingScreen, so its Loading component starts
		// the one-second scene load only when it is shown.
		menu.popup_Loading = LoadingScreen (canvas);
		RateUsPopup (canvas);

		// The promo object is active from the start, so its LoadingGame_Manager runs as soon as
		// the scene is built.
		GameObject promo = Obj ("Promo", canvas, true, typeof(LoadingGame_Manager));
		LoadingGame_Manager promoManager = promo.GetComponent<LoadingGame_Manager> ();
		Btn ("PromoPlay", promo, promoManager, "btnPlayClick");
		Btn ("PromoGame", promo, promoManager, "OpenLink", "http://studio.example/promo");

		// The free-cash prefab sits under an inactive root, as a prefab is outside the scene.
		GameObject freeCash = menu.popup_FreeCash = Obj ("FreeCash", Obj ("Prefabs", canvas, false), true, typeof(RectTransform), typeof(FreeCashPanel));
		FreeCashPanel panel = freeCash.GetComponent<FreeCashPanel> ();
		panel.FreeCashTimeTxt = Txt ("Timer", freeCash);
		// The order matters: index 0 is the main panel, 1 the offer-wall panel and 2 the video
		// panel. Each panel gets a Title text that becomes its TitleMsg.
		panel.Panels = new [] { "MainPanel", "TapjoyPanel", "VideoCashPanel", "TimerRewardPanel_timer_running", "TimerRewardPanel_No_Timer" }
			.Select (n => Obj (n, freeCash)).Select (p => new FreeCashPanel.PanelSystem { panel = p, TitleMsg = Txt ("Title", p) }).ToArray ();
		panel.TapJoyPanel = panel.Panels [1].panel;
		GameObject mainPanel = panel.Panels [0].panel;
		Btn ("Offers", mainPanel, panel, "OpenPanel", "TapjoyPanel");
		Btn ("Video", mainPanel, panel, "OpenPanel", "VideoCashPanel");
		Btn ("Collect", mainPanel, panel, "CollectTimerReward");
		Btn ("Close", mainPanel, panel, "ClosePanel", "MainPanel");
		Btn ("OfferWall", panel.TapJoyPanel, panel, "TapJoyRewards");
		Btn ("Watch", panel.Panels [2].panel, panel, "VideoRewards");
		// Skip(1) gives every panel except the main one its own close button, named "Close" plus
		// the panel name, which passes that name to ClosePanel. The main panel's close button is
		// the plain "Close" above.
		foreach (FreeCashPanel.PanelSystem p in panel.Panels.Skip (1))
			Btn ("Close" + p.panel.name, p.panel, panel, "ClosePanel", p.panel.name);
	}

	static void GameplayScene ()
	{
		// The jets sit under this inactive root, so none of their behaviours gets Awake, Start or
		// Update while they stay there.
		GameObject prefabs = Obj ("Prefabs", null, false);
		GameManager manager = Obj ("GameManager", null, true, typeof(GameManager)).GetComponent<GameManager> ();
		manager.Players = Jets.Select (j => Jet (j.name, j.speed, prefabs)).ToArray ();
		// Each level is an inactive root object, in Missions order.
		manager.Level = Missions.Select ((m, i) => LevelObject (i, m.time, m.reward)).ToArray ();

		GameObject canvas = Obj ("HUD");
		GameUI ui = canvas.AddComponent<GameUI> ();
		ui.ScoresCount = Txt ("Score", canvas);
		ui.KillCount = Txt ("Kills", canvas);
		ui.Armore = Txt ("Armour", canvas);
		ui.Amo = Txt ("Ammo", canvas);
		ui.TimeLeft = Txt ("TimeLeft", canvas);
		ui.currentWeapon = Obj ("Weapon", canvas).AddComponent<Image> ();
		ui.speedSlider = Obj ("Speed", canvas).AddComponent<Slider> ();
		// The slider's event calls ChangeSpeed with no argument each time its value is set.
		ui.speedSlider.onValueChanged.AddPersistentListener (ui, "ChangeSpeed");
		// Each of these HUD buttons is named after the GameUI method it calls with no argument.
		foreach (string handler in new [] { "Shoot", "ChangeWeapon", "ChangeView", "btnGyroscope", "Simple_Control", "GamePause", "ShowDescription" })
			Btn (handler, canvas, ui, handler);
		ui.joystickControl = Controls ("Joystick", canvas, ui);
		ui.TouchControl = Controls ("Touch", canvas, ui);

		GameObject description = ui.missionDescription = Obj ("MissionDescription", canvas, false, typeof(LevelDescription));
		description.GetComponent<LevelDescription> ().descriptionText = Txt ("Text", description);
		// The target here is the GameObject itself, so the click calls GameObject.SetActive(false)
		// and hides the description.
		Btn ("CloseDescription", description, description, "SetActive", false);

		// Each screen is inactive and holds one button per GamePlay_Menus handler, named after
		// that handler.
		ui.gamePauseSreen = Screen ("PauseScreen", canvas, "Resume", "Home", "Restart", "btnshowGameOver", "TiltControl", "JoystickControl");
		ui.gameoverScreen = Screen ("GameOverScreen", canvas, "Home", "Restart");
		ui.gameCompleteScreen = Screen ("CompleteScreen", canvas, "DoubleReward", "Home", "Restart");
		// The reward text is a child of the complete screen, so it shows only while that screen is
		// active.
		ui.doubleRewardText = Txt ("Reward", ui.gameCompleteScreen);
		ui.timeOverScreen = Screen ("TimeOverScreen", canvas, "BuyTime", "Home", "Restart");
		RateUsPopup (canvas);
	}

	static GameObject Jet (string name, float speedMax, GameObject parent)
	{
		// PlayerController's flight field is set by hand below rather than looked up.
		GameObject jet = Obj (name, parent, true, typeof(PlayerController), typeof(FlightSystem), typeof(WeaponController), typeof(DamageManager));
		PlayerController player = jet.GetComponent<PlayerController> ();
		player.flight = jet.GetComponent<FlightSystem> ();
		// The top speed comes from the Jets table, so a Hawk tops out at 100.
		player.flight.SpeedMax = speedMax;
		// Only the chase view starts active, which matches ChangeView beginning at index 0 and
		// stepping to the cockpit view next.
		player.Views = new [] { Obj ("ChaseView", jet), Obj ("CockpitView", jet, false) };
		// The gun has 100 rounds doing 10 damage each within 300, and the missile has 5 rounds
		// doing 50 damage each within 500.
		jet.GetComponent<WeaponController> ().WeaponLists = new [] { Weapon ("Gun", 100, 10, 300), Weapon ("Missile", 5, 50, 500) };
		return jet;
	}

	/// <summary>Level i: a waypoint ahead of the start, then a kill task for each of its i + 2 enemies beyond it.</summary>
	static GameObject LevelObject (int i, int time, int reward)
	{
		GameObject levelObject = Obj ("Level" + (i + 1), null, false, typeof(Level));
		Level level = levelObject.GetComponent<Level> ();
		level.playerStartPosition = Obj ("Start", levelObject).transform;
		level.levelTime = time;
		level.LevelReward = reward;
		Transform waypoint = Obj ("Waypoint", levelObject).transform;
		// The waypoint lies 200 ahead on z. PlayerController counts it as reached within 30 of it.
		waypoint.position = new Vector3 (0, 0, 200);
		level.tasks = new List<Level.Tasks> { new Level.Tasks { description = "Fly to the waypoint", destination = waypoint } };
		// There are i + 2 enemies: level 1 has 2, placed at z 510 and 520. Each has 20 HP, so two
		// gun hits or one missile hit destroys it.
		for (int k = 1; k <= i + 2; k++) {
			GameObject enemy = Obj ("Enemy" + k, levelObject, true, typeof(EnemyController), typeof(WeaponController), typeof(DamageManager));
			enemy.transform.position = new Vector3 (0, 0, 500 + 10 * k);
			enemy.GetComponent<DamageManager> ().HP = 20;
			// The enemy gun has 1000 rounds doing 10 damage each within 200, less than the 300 of
			// the player's gun.
			enemy.GetComponent<WeaponController> ().WeaponLists = new [] { Weapon ("EnemyGun", 1000, 10, 200) };
			// Each kill task points at its enemy and carries its number k in PlanesTokill.
			level.tasks.Add (new Level.Tasks { description = "Shoot down enemy " + k, destination = enemy.transform, PlanesTokill = k });
		}
		return levelObject;
	}

	static WeaponController.Weapon Weapon (string name, int ammo, int damage, float range)
	{
		// The icon is a new sprite named after the weapon, so that name is what a show command
		// prints for the HUD's weapon image.
		return new WeaponController.Weapon { Name = name, Icon = new Sprite { name = name }, Ammo = ammo, Damage = damage, Range = range };
	}

	/// <summary>A control panel with held turn and throttle buttons.</summary>
	static GameObject Controls (string name, GameObject parent, GameUI ui)
	{
		GameObject panel = Obj (name, parent);
		// Left and SpeedDown pass -1, while Right and SpeedUp pass 1. The values are floats so
		// that reflection can pass them to the handlers' float parameters.
		foreach ((string button, string method, float value) in new [] { ("Left", "TurnControll", -1f), ("Right", "TurnControll", 1f), ("SpeedUp", "SpeedControll", 1f), ("SpeedDown", "SpeedControll", -1f) }) {
			HoldButton hold = Obj (button, panel).AddComponent<HoldButton> ();
			hold.down.AddPersistentListener (ui, method, value);
			// Release passes 0f rather than 0 so that the argument stays a float.
			hold.up.AddPersistentListener (ui, method, 0f);
		}
		return panel;
	}

	/// <summary>An end or pause screen with GamePlay_Menus and a button named after each handler.</summary>
	static GameObject Screen (string name, GameObject parent, params string[] handlers)
	{
		GameObject screen = Obj (name, parent, false, typeof(GamePlay_Menus));
		foreach (string handler in handlers)
			Btn (handler, screen, screen.GetComponent<GamePlay_Menus> (), handler);
		return screen;
	}

	static GameObject LoadingScreen (GameObject parent)
	{
		// The screen is created inactive. When it is shown, Loading's OnEnable schedules the scene
		// load one second later.
		GameObject screen = Obj ("LoadingScreen", parent, false, typeof(Loading), typeof(HelpText));
		HelpText help = screen.GetComponent<HelpText> ();
		help.text = Txt ("Tip", screen);
		help.textToDisplayOnEnable = new [] { "Tip: shoot down every enemy before the time runs out", "Tip: collect free cash every 30 minutes", "Tip: faster jets cost more cash" };
		return screen;
	}

	static void RateUsPopup (GameObject parent)
	{
		RateUS_Popup rate = Obj ("RateUsManager", parent, true, typeof(RateUS_Popup)).GetComponent<RateUS_Popup> ();
		// The popup is created inactive, and CheckRateUS shows it only while the Rated preference
		// is 0.
		rate.popup = Obj ("RatePopup", rate.gameObject, false);
		Btn ("Rate", rate.popup, rate, "btnRateClick");
		// Later only hides the popup and never sets Rated, so CheckRateUS shows it again the next
		// time it is called.
		Btn ("Later", rate.popup, rate.popup, "SetActive", false);
	}

	static GameObject Obj (string name, GameObject parent = null, bool active = true, params Type[] components)
	{
		GameObject g = new GameObject (name, components);
		// A null parent leaves the object at the root.
		if (parent)
			g.transform.SetParent (parent.transform, false);
		// Parenting comes before SetActive so that activeInHierarchy already sees the parent.
		// While a scene is being built, Activate does nothing, and Load activates the new roots
		// afterwards.
		g.SetActive (active);
		return g;
	}

	static Text Txt (string name, GameObject parent, string text = "")
	{
		Text t = Obj (name, parent).AddComponent<Text> ();
		t.text = text;
		return t;
	}

	/// <summary>
	/// A null argument calls the method with no parameters. Otherwise the method is called with one
	/// argument, whose runtime type must fit the method's parameter.
	/// </summary>
	static Button Btn (string name, GameObject parent, UnityEngine.Object target, string method, object argument = null)
	{
		Button button = Obj (name, parent).AddComponent<Button> ();
		button.onClick.AddPersistentListener (target, method, argument);
		return button;
	}

	static Image Tick (string name, GameObject parent, UnityEngine.Object target, string method)
	{
		// The tick image sits on a child named "Tick" under the button, and it is the image, not
		// the button, that is returned.
		return Obj ("Tick", Btn (name, parent, target, method).gameObject).AddComponent<Image> ();
	}
}
