/*
 * Drives the splash and menu scenes through Play's command scripts, checking navigation, level and
 * jet locks, buying, settings, popups, the store and free cash. ReloadMenu loads the menu again
 * inside the same run, while Play.Restart starts the program anew but keeps PlayerPrefs. Tests use
 * the two to tell what lasts for one run from what is saved. Statics such as
 * LoadingGame_Manager.isDisplayed, Constants.playerNumber and Billing.answerPaid are set directly
 * to steer the next load or purchase.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// Loads the menu by its build index, then waits 0.1 so the load has a step to finish. Returns
	/// the console text captured during that wait.
	/// </summary>
	static string ReloadMenu ()
	{
		SceneManager.LoadScene ((int)Constants.Scene.menu);
		return Play.Run ("wait 0.1");
	}

	[Fact]
	public void SplashTapShowsTheLoadingScreenThenTheMenu ()
	{
		Play.Start ("click TapToContinue");
		// The tip is read on the loading screen before the 2-second wait hides it.
		Assert.StartsWith ("Tip:", Play.TextOf ("Tip"));
		Play.Run ("wait 2");
		Assert.False (Play.Shown ("Splash"));
		Assert.True (Play.Shown ("MainMenu"));
		Assert.True (Play.Shown ("IntegrationManager"));
	}

	[Fact]
	public void PromoShowsOncePerRunAndPlayEscapeOrALinkCloseIt ()
	{
		Play.Start ("click TapToContinue", "wait 2", "click PromoPlay");
		Assert.False (Play.Shown ("Promo"));
		// isDisplayed stays set within the run, so a reloaded menu shows no promo.
		ReloadMenu ();
		Assert.False (Play.Shown ("Promo"));

		// Clearing the flag, as Restart does, lets the next load show the promo again.
		LoadingGame_Manager.isDisplayed = false;
		ReloadMenu ();
		Play.Run ("key Escape");
		Assert.False (Play.Shown ("Promo"));

		LoadingGame_Manager.isDisplayed = false;
		ReloadMenu ();
		// PromoGame opens its link and closes the promo.
		Assert.Contains ("OpenURL http://studio.example/promo", Play.Run ("click PromoGame"));
		Assert.False (Play.Shown ("Promo"));
	}

	[Fact]
	public void MenuNavigatesToLevelsAndJetsAndBack ()
	{
		Play.Start (Play.ToMenu.Append ("click Play").ToArray ());
		Assert.True (Play.Shown ("LevelSelection"));
		Assert.False (Play.Shown ("MainMenu"));
		Play.Run ("click LevelPlay");
		Assert.True (Play.Shown ("JetSelection"));
		Play.Run ("click Back");
		Assert.True (Play.Shown ("LevelSelection"));
		Play.Run ("click Back");
		Assert.True (Play.Shown ("MainMenu"));
	}

	[Fact]
	public void LevelSelectionOpensOnTheHighestUnlockedLevelAndALockedLevelHidesPlay ()
	{
		Play.Start (Play.ToMenu.Append ("click Play").ToArray ());
		// A fresh start opens on the first level with level 2 locked. Picking the locked level
		// shows its reward and time but hides LevelPlay.
		Assert.Equal ("Level # 1", Play.TextOf ("Heading"));
		Assert.True (Play.Shown ("Lock2"));
		Play.Run ("click Level2");
		Assert.Equal ("Level # 2", Play.TextOf ("Heading"));
		Assert.Equal ("Reward : 1000", Play.TextOf ("Reward"));
		Assert.Equal ("Mission Time : 90", Play.TextOf ("Time"));
		Assert.False (Play.Shown ("LevelPlay"));

		// Index 1 is the level shown as Level # 2. Restart keeps the saved unlock, so selection
		// opens there with no lock.
		Constants.UnlockLevel (1);
		Play.Restart (Play.ToMenu.Append ("click Play").ToArray ());
		Assert.Equal ("Level # 2", Play.TextOf ("Heading"));
		Assert.False (Play.Shown ("Lock2"));
		Assert.True (Play.Shown ("LevelPlay"));
	}

	[Fact]
	public void JetCarouselWrapsAndALockedJetShowsBuyAndItsPrice ()
	{
		// Previous from the first jet wraps to the last, Eagle, which is locked: Buy shows and the
		// play button is disabled. Next wraps back to Falcon.
		Play.Start (Play.ToMenu.Concat (new [] { "click Play", "click LevelPlay", "click Previous" }).ToArray ());
		Assert.Equal ("Eagle", Play.TextOf ("JetName"));
		Assert.Equal ("3000", Play.TextOf ("JetPrice"));
		Assert.True (Play.Shown ("Buy"));
		Assert.False (GameObject.Find ("JetPlay").GetComponent<Button> ().enabled);
		Play.Run ("click Next");
		Assert.Equal ("Falcon", Play.TextOf ("JetName"));
		Assert.False (Play.Shown ("Buy"));

		// The jet number is kept across scene loads: a new menu opens on the remembered locked jet.
		Play.Start (Play.ToMenu.Append ("click Play").ToArray ());
		// Restart resets playerNumber to 0, so it is set after the start; jet selection then opens
		// on jet 2, which costs the same 3000 as Eagle.
		Constants.playerNumber = 2;
		Play.Run ("click LevelPlay");
		Assert.Equal ("3000", Play.TextOf ("JetPrice"));
		Assert.True (Play.Shown ("Buy"));
		Assert.False (GameObject.Find ("JetPlay").GetComponent<Button> ().enabled);
	}

	[Fact]
	public void BuyPaysWithCashWhenThereIsEnoughElseAsksBilling ()
	{
		Play.Start (Play.ToMenu.Concat (new [] { "click Play", "click LevelPlay", "click Next" }).ToArray ());
		// With no cash, Buy goes to billing, which answers unpaid after Start, so the jet stays
		// locked.
		Assert.Contains ("Billing: p1 unpaid", Play.Run ("click Buy"));
		Assert.True (Constants.isPlayerLocked (1));

		// 1500 minus the 1000 price leaves the 500 shown.
		Constants.TotalCash = 1500;
		Play.Run ("click Buy");
		Assert.False (Constants.isPlayerLocked (1));
		Assert.Equal ("500", Play.TextOf ("Cash"));
		Assert.False (Play.Shown ("Buy"));
		Assert.True (GameObject.Find ("JetPlay").GetComponent<Button> ().enabled);
	}

	[Fact]
	public void JetPlayShowsLoadingThenTheAdThenGameplay ()
	{
		Play.Start (Play.ToMenu.Concat (new [] { "click Play", "click LevelPlay", "click JetPlay" }).ToArray ());
		Assert.True (Play.Shown ("LoadingScreen"));
		// The interstitial comes within 0.6 seconds of the loading screen, and the gameplay scene
		// within one more second.
		Assert.Contains ("Ad: interstitial LoadingScreen", Play.Run ("wait 0.6"));
		Play.Run ("wait 1");
		Assert.Equal ("gameplay", SceneManager.GetActiveScene ().name);
	}

	[Fact]
	public void SettingsTicksFollowAndKeepTheirValues ()
	{
		// Sound off saves 0 under "sound" and leaves music on. The tilt tick turns tilt control on
		// and the joystick tick off.
		Play.Start (Play.ToMenu.Concat (new [] { "click Settings", "click Sound", "click TiltControl" }).ToArray ());
		MainmeuManager menu = MainmeuManager.instance;
		Assert.False (menu.soundTick.enabled);
		Assert.True (menu.musicTick.enabled);
		Assert.Equal (0, PlayerPrefs.GetInt ("sound"));
		Assert.True (menu.TiltControlTick.enabled);
		Assert.False (menu.joystickControlTick.enabled);
		Assert.Equal (Constants.Control.Tilt, Constants.CurrentControl);

		Play.Run ("click Music", "click ButtonsControl", "click SettingsBack");
		Assert.False (menu.musicTick.enabled);
		Assert.Equal (0, PlayerPrefs.GetInt ("music"));
		Assert.False (menu.TiltControlTick.enabled);
		Assert.True (menu.buttunsControllTick.enabled);
		Assert.Equal (Constants.Control.Buttons, Constants.CurrentControl);
		Assert.False (Play.Shown ("SettingsPopup"));
	}

	[Fact]
	public void PrivacyExitAndRateUsPopups ()
	{
		Play.Start (Play.ToMenu.Append ("click Privacy").ToArray ());
		// Yes opens the privacy link and closes the popup; No only closes it.
		Assert.Contains ("OpenURL http://studio.example/privacy/", Play.Run ("click Yes"));
		Assert.False (Play.Shown ("PrivacyPopup"));
		Play.Run ("click Privacy", "click No");
		Assert.False (Play.Shown ("PrivacyPopup"));

		Assert.Contains ("Ad: interstitial ExitGame", Play.Run ("click Exit"));
		// Assert.Single with Play.Shown as the test means exactly one of the two game links is
		// shown.
		Assert.Single (new [] { "Game1", "Game2" }, Play.Shown);
		Play.Run ("click No");
		Assert.False (Play.Shown ("ExitPopup"));

		Assert.Contains ("OpenURL http://studio.example/store/", Play.Run ("click RateUs"));
		// Confirming exit ends the program, so Application.isPlaying becomes false.
		Play.Run ("click Exit", "click Yes");
		Assert.False (Application.isPlaying);
	}

	[Fact]
	public void StorePurchasesGrantNothingUnpaidAndTheirProductsPaid ()
	{
		string[] buyAll = { "click Store", "click Cash5000", "click UnlockAllLevels", "click UnlockAllJets", "click StoreBack" };
		// Split gives one more part than there are matches, so 3 means each of the three purchases
		// was refused.
		Assert.Equal (3, Play.Start (Play.ToMenu.Concat (buyAll).ToArray ()).Split ("unpaid").Length - 1);
		Assert.Equal (0, Constants.TotalCash);
		Assert.False (Constants.isUnlockAll || Constants.isUnlockAll_Jets);

		// With billing paid, buying jet 1 without cash unlocks that jet alone.
		Billing.answerPaid = true;
		Play.Run ("click Play", "click LevelPlay", "click Next", "click Buy");
		Assert.False (Constants.isPlayerLocked (1));
		Assert.True (Constants.isPlayerLocked (2));
		Play.Run ("click Back", "click Back");
		// Repeating the purchases now grants 5000 cash and both unlock flags and closes the store;
		// level selection then opens on Level # 3.
		Play.Run (buyAll);
		Assert.Equal ("5000", Play.TextOf ("Cash"));
		Assert.True (Constants.isUnlockAll && Constants.isUnlockAll_Jets);
		Assert.False (Play.Shown ("StorePopup"));
		Play.Run ("click Play");
		Assert.Equal ("Level # 3", Play.TextOf ("Heading"));
	}

	[Fact]
	public void FreeCashTimerRewardVideoAndOffers ()
	{
		// On a fresh start the timer reads Collect! after the panel is opened twice.
		Play.Start (Play.ToMenu.Concat (new [] { "click GetFreeCash", "wait 0.1", "click Close", "click GetFreeCash", "wait 0.1" }).ToArray ());
		Assert.StartsWith ("Collect!", Play.TextOf ("Timer"));
		Play.Run ("click Collect");
		Assert.Equal ("100", Play.TextOf ("Cash"));
		Assert.True (Play.Shown ("TimerRewardPanel_No_Timer"));
		// A second Collect while the timer runs pays nothing and shows the running-timer panel.
		Play.Run ("click CloseTimerRewardPanel_No_Timer", "click Collect");
		Assert.Equal ("100", Play.TextOf ("Cash"));
		Assert.True (Play.Shown ("TimerRewardPanel_timer_running"));

		Play.Run ("click CloseTimerRewardPanel_timer_running", "click Close");
		Assert.False (Play.Shown ("FreeCash"));
		// The collect time is saved, so after a restart under 30 minutes remain.
		Play.Restart (Play.ToMenu.Concat (new [] { "click GetFreeCash", "wait 0.1" }).ToArray ());
		Assert.StartsWith ("Collect In:\n00h 29m", Play.TextOf ("Timer"));

		// A watched video adds another 100.
		Assert.Contains ("Ad: rewarded video Cash", Play.Run ("click Video", "click Watch", "click CloseVideoCashPanel"));
		Assert.Equal ("200", Play.TextOf ("Cash"));
		Assert.False (Play.Shown ("VideoCashPanel"));
		Assert.Contains ("Ad: offer wall", Play.Run ("click Offers", "click OfferWall", "click CloseTapjoyPanel"));
		Assert.False (Play.Shown ("TapjoyPanel"));
		Assert.True (Play.Shown ("MainPanel"));
	}

	[Fact]
	public void ProgressSurvivesARestart ()
	{
		// Music off and tilt are saved in settings. 1100 cash less the 1000 jet price leaves 100,
		// and all of this must survive Restart.
		Play.Start (Play.ToMenu.Concat (new [] { "click Settings", "click Music", "click TiltControl", "click SettingsBack" }).ToArray ());
		Constants.TotalCash = 1100;
		Constants.UnlockLevel (1);
		Play.Run ("click Play", "click LevelPlay", "click Next", "click Buy");

		Play.Restart (Play.ToMenu.Append ("click Play").ToArray ());
		Assert.Equal ("100", Play.TextOf ("Cash"));
		Assert.False (MainmeuManager.instance.musicTick.enabled);
		Assert.True (MainmeuManager.instance.TiltControlTick.enabled);
		Assert.False (Play.Shown ("Lock2") || Constants.isPlayerLocked (1));
	}
}
