/*
 * Holds game-wide state. The current mode, level and jet index live in static fields for the
 * session only. Sound, music, cash, control scheme and unlock flags are read and written straight
 * through PlayerPrefs under fixed keys. Level and jet locks use per-index keys built from a
 * prefix, and index 0 of each is always unlocked.
 */
using UnityEngine;


public static class Constants {

	public enum Scene
	{
		Splash,
		menu,
		gameplay,
	}

	public enum GameMode
	{
		Career,
		Free,
	}

	public enum Control
	{
		Buttons,
		Tilt,
		Joystick
	}


	public static GameMode CurrentGameMode = GameMode.Career;

	public static int levelNumber;

	private const string levelPrefs = "level_";
	public static int playerNumber;
	private const string playerPref = "player_";

	public static bool Sound
	{
		get
		{
			if(PlayerPrefs.GetInt("sound",1)==1) return true; return false;
		}
		set
		{
			if(value) PlayerPrefs.SetInt("sound",1); else PlayerPrefs.SetInt("sound",0);
		}
	}

	public static bool Music
	{
		get
		{
			if(PlayerPrefs.GetInt("music",1)==1) return true; return false;
		}
		set
		{
			if(value) PlayerPrefs.SetInt("music",1); else PlayerPrefs.SetInt("music",0);
		}
	}

	public static bool ShowAddAfterSplash = true;



	public static int TotalCash
	{
		get
		{
			return PlayerPrefs.GetInt("TotalCash",0);
		}
		set
		{
			// Negative totals are stored as 0, so subtracting more than the balance leaves 0
			// rather than a debt.
			if(value<0)
				value = 0;
			PlayerPrefs.SetInt("TotalCash",value);
		}

	}

	public static bool isUnlockAll
	{
		get
		{
			if(PlayerPrefs.GetInt("UnlockAll",0)==0) return false; return true;
		}
		set
		{
			if(value) PlayerPrefs.SetInt("UnlockAll",1); else PlayerPrefs.SetInt("UnlockAll",0);
		}
	}

	public static Control CurrentControl
	{
		get{
			// Joystick is the scheme until another one is saved.
			return (Control)PlayerPrefs.GetInt("Control",(int)Control.Joystick);
		}
		set
		{
			PlayerPrefs.SetInt("Control", (int)value);
		}
	}


	public static bool isLevellocked(int levNumber)
	{
		// A level is locked only when no unlock-all flag is set, no "level_" key is stored for it
		// and it isn't level 0. For example, level 3 with nothing saved is locked.
		if(isUnlockAll==false && PlayerPrefs.GetInt(levelPrefs + levNumber,0) ==0 && levNumber!=0)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Returns true only when a new unlock was stored; already-unlocked levels and level 0 return
	/// false.
	/// </summary>
	public static bool UnlockLevel(int levelnum)
	{
		if(PlayerPrefs.GetInt(levelPrefs + levelnum,0) ==0 && levelnum!=0)
		{
			PlayerPrefs.SetInt(levelPrefs + levelnum,1);
			return true;

		}

		return false;
	}

	public static bool isUnlockAll_Jets
	{
		get
		{
			if(PlayerPrefs.GetInt("UnlockAllJets",0)==0) return false; return true;
		}
		set
		{
			if(value) PlayerPrefs.SetInt("UnlockAllJets",1); else PlayerPrefs.SetInt("UnlockAllJets",0);
		}
	}
				public static bool isPlayerLocked(int playernum)
			{
		// Either unlock-all flag opens every jet, not only the jet-specific one.
		if(isUnlockAll==false && isUnlockAll_Jets==false &&PlayerPrefs.GetInt(playerPref + playernum,0) ==0 && playernum!=0)
		{
			return true;
		}
		return false;
	}

	public static bool UnlockPlayer(int playerNum)
	{
		if(PlayerPrefs.GetInt(playerPref + playerNum,0) ==0 && playerNum!=0)
		{
			PlayerPrefs.SetInt(playerPref + playerNum,1);
			return true;

		}

		return false;
	}

}
