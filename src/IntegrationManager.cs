using UnityEngine;

/// <summary>
/// Ads, in-app purchases and analytics for every scene; created on the splash and kept across scene
/// loads.
/// </summary>
public class IntegrationManager : MonoBehaviour {

	public static IntegrationManager Instance;

	void Awake () {
		if (Instance) {
			Destroy (gameObject);
			return;
		}
		Instance = this;
		DontDestroyOnLoad (gameObject);
	}

	public void GamePausePanel () { Ads.ShowInterstitial ("GamePause"); }
	public void GameFailPanel () { Ads.ShowInterstitial ("GameFail"); }
	public void GameCompletePanel () { Ads.ShowInterstitial ("GameComplete"); }
	public void HomeButton () { Ads.ShowInterstitial ("Home"); }
	public void ReplayButton () { Ads.ShowInterstitial ("Replay"); }
	public void ExitGamePanel () { Ads.ShowInterstitial ("ExitGame"); }
	public void EveryLoadingScreen () { Ads.ShowInterstitial ("LoadingScreen"); }

	public void UpdateAnalytics (string eventName)
	{
		Analytics.CustomEvent (eventName);
	}

	/// <summary>
	/// "TimeReward" restarts the level countdown at amount seconds; "DoubleReward" pays the level
	/// reward once more.
	/// </summary>
	public void SpecialRewardedAds (string rewardType, int amount)
	{
		Ads.ShowRewardedVideo (rewardType, watched => {
			if (!watched)
				return;
			if (rewardType == "TimeReward") {
				GameUI.instance.timeOverScreen.SetActive (false);
				GameUI.instance.mode = GameUI.Mode.GamePlay;
				Time.timeScale = 1.0f;
				GameManager.instance.currentLevel.BuyCounting (amount);
			} else if (rewardType == "DoubleReward") {
				Constants.TotalCash += (int)GameManager.instance.currentLevel.LevelReward;
			}
		});
	}

	public void ShowUnityAds_RewardedVideo (string rewardType, int amount)
	{
		Ads.ShowRewardedVideo (rewardType, watched => {
			if (watched && rewardType == "Cash") {
				Constants.TotalCash += amount;
				MainmeuManager.instance.setTotalCash ();
			}
		});
	}

	public void Purchase_Consumable (string id)
	{
		Billing.Purchase (id, true, paid => { if (paid) Grant (id); });
	}

	public void Purchase_NonConsumable (string id)
	{
		Billing.Purchase (id, false, paid => { if (paid) Grant (id); });
	}

	/// <summary>
	/// "p" and a jet number unlocks that jet, "cash_" and an amount adds cash, "unlock_all" and
	/// "unlock_all_jets" set their flags.
	/// </summary>
	void Grant (string id)
	{
		if (id == "unlock_all")
			Constants.isUnlockAll = true;
		else if (id == "unlock_all_jets")
			Constants.isUnlockAll_Jets = true;
		else if (id.StartsWith ("cash_"))
			Constants.TotalCash += int.Parse (id.Substring (5));
		else {
			((CharacterSelection)FindObjectOfType (typeof(CharacterSelection))).purchaseJet (int.Parse (id.Substring (1)));
			return;
		}
		MainmeuManager.instance.Initialization ();
	}
}
