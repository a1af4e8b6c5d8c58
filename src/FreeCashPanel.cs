/*
 * Runs the free cash screen. A cooldown timer grants TimerReward once it reaches zero, and buttons
 * open an offerwall or a rewarded video. When the main panel closes, the remaining seconds are
 * saved in PlayerPrefs together with the time of saving. Start subtracts the time elapsed since
 * then, so the countdown keeps going while the game is off. Each PanelSystem is a named sub-panel;
 * OpenPanel shows one by its object name and types a matching title into it letter by letter.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;

public class FreeCashPanel : MonoBehaviour {
	
	Animator anim;

	public enum videos
	{
		UnityRewardVideo,
		HeyzappRewardVideo
	}

	public enum rewards
	{
		Cash,
		Gold
	}

	public enum tapjoycontents
	{
		Offerwall,
		Video,
		Interstitial
	}

 	[System.Serializable]
	public class PanelSystem
	{
		public GameObject panel;
		public Text TitleMsg;
		/// <summary>
		/// Seconds between typed letters; at 0.2, a 20-letter title takes about 4 seconds.
		/// </summary>
		public float msgSpeed = 0.2f;

		public void Enable()
		{
			panel.SetActive (true);
		}

		public void Disable()
		{
			panel.SetActive (false);
		}

		public IEnumerator typeMessage (string message)
		{
			TitleMsg.text = string.Empty;
			foreach (var letter in message.ToCharArray())
			{
				// The delay comes before each letter, so even the first letter appears only after
				// msgSpeed.
				yield return new WaitForSeconds (msgSpeed);
				TitleMsg.text += letter;                    
			}
		}
	}
	
	
	public rewards RewardType = rewards.Cash;
	/// <summary>
	/// 1800 seconds is the 30-minute wait set after each collection.
	/// </summary>
	public float TimeInSecondsToRewardAfter = 1800;	// In Seconds
	public int TimerReward = 100;
	public Text FreeCashTimeTxt;
	/// <summary>
	/// Seconds still left on the cooldown; 0 while the reward is collectable.
	/// </summary>
	float rewardTime = 0;
	
	public GameObject TapJoyPanel;

	
	public videos VideoType;
	public int videoReward = 100;
	

	


	public DateTime CurrentTime;
	public DateTime PreviousTime;

	
	private DateTime OldDate;
	private DateTime currentDate;
	private TimeSpan Difference;
	
	bool canCollectReward = false;
	
	public PanelSystem[] Panels;
	
	string tempMsg;
	
	// Tapjoy functions
	public void TapJoyRewards(){ Ads.ShowOfferwall (); }
	
	public void TJPanel (bool enable)
	{
		if(TapJoyPanel!=null)
			TapJoyPanel.SetActive (enable);
	}
	
	//ADS Video rewards
	
	public void VideoRewards(){
		// Only the Unity video type triggers an ad; any other value does nothing here.
		if (VideoType == videos.UnityRewardVideo)
			IntegrationManager.Instance.ShowUnityAds_RewardedVideo("Cash", videoReward);
	}
	
	public void CollectTimerReward()
	{
		if (canCollectReward) 
		{
			if(RewardType == rewards.Cash)
				Constants.TotalCash +=TimerReward;
			else if(RewardType == rewards.Gold)
				Constants.TotalCash +=TimerReward;
			MainmeuManager.instance.setTotalCash ();
			OpenPanel ("TimerRewardPanel_No_Timer");
			canCollectReward = false;
			// Storing the full cooldown restarts the wait, and Update counts it down from
			// rewardTime.
			PlayerPrefs.SetFloat ("RewardTimer", TimeInSecondsToRewardAfter);
			rewardTime = PlayerPrefs.GetFloat ("RewardTimer");
		}

		else {
			OpenPanel("TimerRewardPanel_timer_running");
		}
	}
	
	
	
	// Unity functions
	
	void Start()
	{
		if(GetComponentInChildren<Animator>()){
			anim = GetComponentInChildren<Animator> ();
		}
		// On first launch, now is stored as the base time so later runs can measure the elapsed
		// time.
		if (!PlayerPrefs.HasKey ("LastGameTime")) {
			PlayerPrefs.SetString ("LastGameTime", System.DateTime.Now.ToBinary ().ToString ());
		}
		// No saved timer means the reward has never been collected, so it is ready at once.
		if (!PlayerPrefs.HasKey ("RewardTimer")) {
			PlayerPrefs.SetFloat ("RewardTimer", 0);
			canCollectReward = true;
			rewardTime = 0;
			FreeCashTimeTxt.text = "Collect!\n"+ TimerReward.ToString() + " " + RewardType.ToString() ;
		} else {
			currentDate = System.DateTime.Now;
			DateTime oldDate = DateTime.FromBinary(Convert.ToInt64(PlayerPrefs.GetString("LastGameTime")));
			Difference = currentDate.Subtract(oldDate);
			// Example: 600 seconds were saved and 700 seconds have passed since then, giving -100,
			// so the reward is ready. With 500 seconds passed, 100 seconds remain.
			rewardTime = PlayerPrefs.GetFloat ("RewardTimer") - Convert.ToSingle (Difference.TotalSeconds);
			if (rewardTime > 0) {
				canCollectReward = false;
			} else {
				
				canCollectReward = true;
				rewardTime = 0;
				FreeCashTimeTxt.text = "Collect!\n"+ TimerReward.ToString() + " " + RewardType.ToString() ;
			}

		}


		
		
		if (TapJoyPanel != null)
			TapJoyPanel.SetActive (false);
		
		OpenPanel ("MainPanel");
		
		
	}
	
	void Update()
	{
		if (!canCollectReward) {
			// RewardTime Calculations

			if (rewardTime > 0) {
				// Counts down by scaled frame time. FromSeconds then splits the total, so 3725.4
				// shows as 01h 02m 05s.
				rewardTime -= Time.deltaTime;
				TimeSpan remaining = TimeSpan.FromSeconds (rewardTime);
				FreeCashTimeTxt.text = "Collect In:\n" + string.Format ("{0:D2}h {1:D2}m {2:D2}s", remaining.Hours, remaining.Minutes, remaining.Seconds);
			} else {
				rewardTime = 0;
				FreeCashTimeTxt.text = "Collect!\n" + TimerReward.ToString () + " " + RewardType.ToString ();
				canCollectReward = true;
				
			}
			
		}
	}
	
	public void OpenPanel(string name)
	{
		tempMsg = string.Empty;
		// The named panel is shown and all others except MainPanel are hidden, so the main panel
		// stays beneath any sub-panel.
		foreach (PanelSystem panelSystem in Panels) {
			if(panelSystem.panel.name.Equals(name))
			{
				panelSystem.Enable();
				if(name.Equals("TapjoyPanel"))
				{
					tempMsg = "Complete offers to earn \n Free Cash";
				}
				else if(name.Equals("VideoCashPanel"))
				{
					tempMsg = "Watch video to earn \n" + videoReward.ToString () + " " +RewardType.ToString();
				}
				else if(name.Equals("TimerRewardPanel_timer_running"))
				{
					// Copies the countdown text as it stands now, so this title does not change as
					// the timer runs.
					tempMsg = "Earn " + TimerReward.ToString() + " "+ RewardType.ToString()+" FREE! \n" + FreeCashTimeTxt.text + "\n \n Watch Video or Complete offer to earn more Cash";
				}
				
				else if(name.Equals("TimerRewardPanel_No_Timer"))
				{
					tempMsg = "Congratulations!\n You have earned " + TimerReward.ToString() + " " + RewardType.ToString()+ "\nCome back in: \n 30m 00s";
				}
				else if(name.Equals("MainPanel"))
				{
					tempMsg = "Free Cash";
				}
				setTitleMessage(panelSystem, tempMsg);
			}
			else if(panelSystem.panel.name != "MainPanel")
			{
				panelSystem.Disable();
			}
		}
	}
	
	public void ClosePanel(string name)
	{
		foreach (PanelSystem panelSystem in Panels) {
			if(panelSystem.panel.name.Equals(name))
			{
				panelSystem.Disable();
				// Stops any title still being typed, for every panel on this component.
				StopAllCoroutines();
				
				if(name.Equals("MainPanel"))
				{
					if (anim != null) {
						anim.SetTrigger ("In");
					}

					// The timer is saved only while it is counting down, paired with the current
					// time so Start can subtract the time the game was away.
					if(!canCollectReward)
					{
						PlayerPrefs.SetString ("LastGameTime", System.DateTime.Now.ToBinary ().ToString ());
						PlayerPrefs.SetFloat ("RewardTimer", rewardTime);
					}
					// The whole panel object is destroyed, so showing it again takes a new
					// instance with its own Start.
					Destroy (gameObject);
				}
			}
		}	
	}
	
	void setTitleMessage(PanelSystem CurrentPanel, string TitleMessage)
	{
		StartCoroutine (CurrentPanel.typeMessage (TitleMessage));
	}

}
