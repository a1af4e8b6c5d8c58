using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>Starts the game as the host does and types its commands; the engine is static, so one test at a time.</summary>
static class Play
{
	public static string[] ToMenu = { "click TapToContinue", "wait 2", "click PromoPlay" };
	public static string[] ToMission = ToMenu.Concat (new [] { "click Play", "click LevelPlay", "click JetPlay", "wait 2" }).ToArray ();
	public static string[] CompleteMission = ToMission.Concat (new [] { "wait 5", "click Shoot", "click Shoot", "click Shoot", "click Shoot", "wait 1.2" }).ToArray ();

	/// <summary>A first start: its own working directory, so its own PlayerPrefs.</summary>
	public static string Start (params string[] commands)
	{
		Directory.SetCurrentDirectory (Directory.CreateTempSubdirectory ().FullName);
		Billing.answerPaid = false;
		return Restart (commands);
	}

	/// <summary>The program started again: PlayerPrefs stay, the rest is new.</summary>
	public static string Restart (params string[] commands)
	{
		LoadingGame_Manager.isDisplayed = false;
		Constants.levelNumber = Constants.playerNumber = 0;
		Program.Start ();
		return Run (commands);
	}

	public static string Run (params string[] commands)
	{
		var output = new StringWriter ();
		Console.SetOut (output);
		foreach (string command in commands)
			Program.Run (command);
		return output.ToString ();
	}

	public static bool Shown (string name) { return GameObject.Find (name); }
	public static string TextOf (string name) { return GameObject.Find (name).GetComponent<Text> ().text; }
}
