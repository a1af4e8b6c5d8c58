/*
 * Button handlers for the in-game pause, game-over and settings menus. They return to the menu
 * scene, reload the current scene, resume play, request rewarded ads and switch the control
 * scheme.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GamePlay_Menus : MonoBehaviour {






	public void Home()
	{

		// Time scale is reset first because pause and time over set it to 0, and that value
		// carries into the loaded scene.
		Time.timeScale = 1.0f;
		SceneManager.LoadScene ((int)Constants.Scene.menu);
		if (IntegrationManager.Instance) {
			IntegrationManager.Instance.HomeButton ();
		}
		
	}
	
	public void Restart()
	{
		Time.timeScale = 1.0f;
		SceneManager.LoadScene (SceneManager.GetActiveScene().name);
		if (IntegrationManager.Instance) {
			IntegrationManager.Instance.ReplayButton ();
		}
		
	}
	
	public void Resume()
	{
		
		GameUI.instance.mode = GameUI.Mode.GamePlay;
		if (GameUI.instance.play) {
			GameUI.instance.play.Active = true;
		}

		Time.timeScale = 1.0f;
		gameObject.SetActive (false);

	}

	public void btnshowGameOver()
	{

		gameObject.SetActive (false);
		GameUI.instance.GameOverScreen ();
	}

	public void BuyTime()
	{
		if (IntegrationManager.Instance) {
			// Passes the level's full starting time as the amount to award.
			IntegrationManager.Instance.SpecialRewardedAds ("TimeReward", (int)GameManager.instance.currentLevel.levelTime);
		}
	}

	public void DoubleReward()
	{
		IntegrationManager.Instance.SpecialRewardedAds ("DoubleReward", 0);

	}


	
	public void TiltControl()
	{
		// The choice is stored in Constants first, because ChangeControlUI reads it back from
		// there.
		Constants.CurrentControl = Constants.Control.Tilt;
		if (GameUI.instance) {
			GameUI.instance.ChangeControlUI(Constants.Control.Tilt);
		}
	}
	
	public void JoystickControl()
	{
		Constants.CurrentControl = Constants.Control.Joystick;
		if (GameUI.instance) {
			GameUI.instance.ChangeControlUI(Constants.Control.Joystick);
		}
	}
}
