/*
 * Drives the gameplay scene through Play's command scripts and checks what the HUD, the jet and
 * the shared static state show afterwards. Each test begins with Play.Start, which gives it fresh
 * PlayerPrefs, then sends more commands with Play.Run to the same running game. Ad, analytics and
 * billing calls are checked by searching the console text that Start or Run returns.
 * Time.timeScale and Jet.Active tell whether a screen has stopped play.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class GameplayTests
{
	/// <summary>
	/// Read from GameUI.instance on every use, so it follows the jet of whichever gameplay scene is
	/// current, including one rebuilt by Restart.
	/// </summary>
	static PlayerController Jet { get { return GameUI.instance.play; } }

	[Fact]
	public void MissionStartsWithTheJetTheHudAndTheSavedControl ()
	{
		// Buttons control is chosen on the menu first. ToMission.Skip(3) drops the three ToMenu
		// steps already run, so the script goes on from the menu into the mission.
		Play.Start (Play.ToMenu.Concat (new [] { "click Settings", "click ButtonsControl", "click SettingsBack" }).Concat (Play.ToMission.Skip (3)).ToArray ());
		Assert.True (Play.Shown ("Level1"));
		Assert.Equal ("Falcon(Clone)", Jet.gameObject.name);
		Assert.Equal (1, Jet.transform.forward.z, 3);
		Assert.Equal ("60", Play.TextOf ("TimeLeft"));
		Assert.Equal ("100", Play.TextOf ("Armour"));
		Assert.Equal ("100", Play.TextOf ("Ammo"));
		Assert.Equal ("Gun", GameUI.instance.currentWeapon.sprite.name);
		Assert.Equal (Jet.flight.Speed, GameUI.instance.speedSlider.value);
		Assert.Equal ("Fly to the waypoint", Play.TextOf ("Text"));
		// Touch shown and Joystick hidden show that the control saved on the menu carried into the
		// mission.
		Assert.True (Play.Shown ("Touch"));
		Assert.False (Play.Shown ("Joystick"));
		Play.Run ("wait 1");
		Assert.Equal ("59", Play.TextOf ("TimeLeft"));

		// A mission that opens with a kill task that has no destination.
		Play.Start ();
		// The old build action is kept so the replacement can run it first and then edit the level
		// it created; scenes loaded after this point use the replacement.
		var build = Engine.scenes [2].build;
		Engine.scenes [2] = ("gameplay", () => {
			build ();
			Level level = ((GameManager)Object.FindObjectOfType (typeof(GameManager))).Level [0].GetComponent<Level> ();
			// Dropping the first task moves the kill task to the front, and clearing its
			// destination gives a task with no waypoint.
			level.tasks.RemoveAt (0);
			level.tasks [0].destination = null;
		});
		Play.Run (Play.ToMission.Append ("wait 1").ToArray ());
		Assert.Equal ("Shoot down enemy 1", Play.TextOf ("Text"));
		Assert.Equal ("59", Play.TextOf ("TimeLeft"));
	}

	[Fact]
	public void WaypointThenKillsCompleteTheMission ()
	{
		string output = Play.Start (Play.CompleteMission);
		Assert.Equal ("2", Play.TextOf ("Kills"));
		Assert.True (Play.Shown ("CompleteScreen"));
		Assert.Equal ("500", Play.TextOf ("Reward"));
		// A fresh start holds no cash, so the total equals the reward.
		Assert.Equal (500, Constants.TotalCash);
		Assert.True (Play.Shown ("RatePopup"));
		Assert.Contains ("Ad: interstitial GameComplete", output);
		Assert.Contains ("Analytics: LevelComplete_Level0", output);
		Assert.Equal (0, Time.timeScale);

		// Completing the first mission unlocks the next, so level selection now opens on Level #
		// 2.
		Play.Run ("click Home", "wait 0.1", "click Play");
		Assert.Equal ("Level # 2", Play.TextOf ("Heading"));
	}

	[Fact]
	public void TimeOverThenBuyTimeRestartsTheCountdown ()
	{
		// Holding Left for 62 seconds outlasts the 60-second clock.
		Play.Start (Play.ToMission.Append ("hold Left 62").ToArray ());
		Assert.True (Play.Shown ("TimeOverScreen"));
		Assert.Equal (0, Time.timeScale);
		Assert.Contains ("Ad: rewarded video TimeReward", Play.Run ("click BuyTime"));
		Assert.False (Play.Shown ("TimeOverScreen"));
		Assert.Equal ("60", Play.TextOf ("TimeLeft"));
		Play.Run ("wait 1");
		Assert.Equal ("59", Play.TextOf ("TimeLeft"));
		Assert.True (Jet.Active);
	}

	[Fact]
	public void TurnTiltThrottleSliderAndViews ()
	{
		Play.Start (Play.ToMission.Append ("hold Right 1").ToArray ());
		// One second of Right turn leaves forward.x between 0.8 and 0.9; a tilt of -1 for two
		// seconds then swings it to the mirrored range.
		Assert.InRange (Jet.transform.forward.x, 0.8f, 0.9f);
		Play.Run ("click btnGyroscope", "tilt -1", "wait 2");
		Assert.InRange (Jet.transform.forward.x, -0.9f, -0.8f);
		Vector3 heading = Jet.transform.forward;
		// With Simple_Control and no input the heading holds to three decimals.
		Play.Run ("click Simple_Control", "wait 1");
		Assert.Equal (heading.x, Jet.transform.forward.x, 3);

		Play.Run ("hold SpeedUp 1");
		// Compared with precision 0, so one second of SpeedUp only needs to round to 60.
		Assert.Equal (60, Jet.flight.Speed, 0);
		Play.Run ("slide Speed 70");
		Assert.Equal (70, Jet.flight.Speed);
		Play.Run ("click ChangeView");
		Assert.True (Play.Shown ("CockpitView"));
		Assert.False (Play.Shown ("ChaseView"));
	}

	[Fact]
	public void WeaponsSpendAmmoSwitchAndDestroyEnemies ()
	{
		// The missile starts with 5 rounds. After five shots and a 5-second wait, a sixth click
		// leaves ammo at 0 and the enemy at 20 HP.
		Play.Start (Play.ToMission.Append ("click ChangeWeapon").ToArray ());
		Assert.Equal ("5", Play.TextOf ("Ammo"));
		Assert.Equal ("Missile", GameUI.instance.currentWeapon.sprite.name);
		Play.Run ("click Shoot", "click Shoot", "click Shoot", "click Shoot", "click Shoot", "wait 5", "click Shoot");
		Assert.Equal ("0", Play.TextOf ("Ammo"));
		DamageManager enemy = GameObject.Find ("Enemy1").GetComponent<DamageManager> ();
		Assert.Equal (20, enemy.HP);

		// One gun round takes 1 of 100 ammo and 10 HP.
		Play.Run ("click ChangeWeapon", "click Shoot");
		Assert.Equal ("99", Play.TextOf ("Ammo"));
		Assert.Equal (10, enemy.HP);
		Play.Run ("click Shoot");
		// Unity's bool conversion is false once the object is destroyed.
		Assert.False (enemy);
		Assert.Equal ("10", Play.TextOf ("Score"));
		Assert.Equal ("1", Play.TextOf ("Kills"));
	}

	[Fact]
	public void EnemiesInRangeWearTheJetDownToGameOver ()
	{
		// Slowing to 20 keeps enemies in range; armour must have dropped but still be above zero.
		Play.Start (Play.ToMission.Concat (new [] { "wait 5", "slide Speed 20", "wait 5" }).ToArray ());
		Assert.InRange (int.Parse (Play.TextOf ("Armour")), 1, 90);
		string output = Play.Run ("wait 15");
		Assert.True (Play.Shown ("GameOverScreen"));
		Assert.Contains ("Ad: interstitial GameFail", output);
	}

	[Fact]
	public void PauseResumeGiveUpRestartHomeAndControlSwitch ()
	{
		Play.Start (Play.ToMission);
		Assert.Contains ("Ad: interstitial GamePause", Play.Run ("click GamePause"));
		Assert.Equal (0, Time.timeScale);
		Assert.False (Jet.Active);
		Play.Run ("click TiltControl");
		Assert.True (Play.Shown ("Touch"));
		Assert.Equal (Constants.Control.Tilt, Constants.CurrentControl);
		Play.Run ("click JoystickControl");
		Assert.True (Play.Shown ("Joystick"));
		Play.Run ("click Resume");
		Assert.False (Play.Shown ("PauseScreen"));
		Assert.Equal (1, Time.timeScale);
		// Escape pauses just as the pause button does.
		Play.Run ("key Escape");
		Assert.True (Play.Shown ("PauseScreen"));
		Assert.False (Jet.Active);
		Play.Run ("click Resume", "click ChangeWeapon");
		Assert.Equal ("Missile", GameUI.instance.currentWeapon.sprite.name);

		// btnshowGameOver gives up from the pause screen.
		Play.Run ("click GamePause", "click btnshowGameOver");
		Assert.True (Play.Shown ("GameOverScreen"));
		Assert.Contains ("Ad: interstitial Replay", Play.Run ("click Restart", "wait 0.1"));
		Assert.False (Play.Shown ("GameOverScreen"));
		Assert.Equal ("60", Play.TextOf ("TimeLeft"));
		Play.Run ("click GamePause", "click Home", "wait 0.1");
		Assert.Equal ("menu", SceneManager.GetActiveScene ().name);
		// Home leaves timeScale at 1, so the menu is not frozen.
		Assert.Equal (1, Time.timeScale);
	}

	[Fact]
	public void DoubleRewardPaysTheRewardOnceMore ()
	{
		// One extra click adds 500 on top of the 500 already paid.
		Play.Start (Play.CompleteMission.Append ("click DoubleReward").ToArray ());
		Assert.Equal (1000, Constants.TotalCash);
	}
}
