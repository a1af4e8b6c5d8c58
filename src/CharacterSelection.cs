/*
 * Drives the jet selection screen. One jet model and its specs panel are shown at a time, chosen
 * by the shared Constants.playerNumber, and the Play and Buy controls follow whether that slot is
 * locked. btnArrow steps through the jets with wraparound. btn_Buy either pays in game cash or
 * hands off to an in-app purchase, and purchaseJet unlocks the slot and switches the screen to
 * Play. btn_Play opens the loading popup for the gameplay scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterSelection : MonoBehaviour {

	public GameObject btnPlay;
	public GameObject btnBuy;
	public Text jetPriceText;
	public Text jetNameText;
	/// <summary>
	/// One store id per jet slot, picked by Constants.playerNumber when the cash total is too low
	/// to pay.
	/// </summary>
	string[] playerIAId = {"p0", "p1", "p2", "p3", "p4", "p5", "p6", "p7"};

	[System.Serializable]
	public class Jet
	{
		public string jetNumber;
		public string JetName;
		public int Jetprice;
		public GameObject jetObject;
		public GameObject jetSpecs;
	}

	public Jet[] jets;

	// Use this for initialization
	void Start () {
	
		initilization ();
	}


	void initilization()
	{
		// Every jet is hidden first so only the selected one stays visible.
		for (int i = 0; i < jets.Length; i++) {
			jets [i].jetObject.SetActive (false);
			jets [i].jetSpecs.SetActive (false);
		}


		jets [Constants.playerNumber].jetObject.SetActive (true);
		jets [Constants.playerNumber].jetSpecs.SetActive (true);
		jetNameText.text = jets [Constants.playerNumber].JetName;

		// The remembered jet may be a locked one, which shows its price and Buy as btnArrow does.
		bool showPrice = Constants.isPlayerLocked (Constants.playerNumber);
		jetPriceText.text = jets [Constants.playerNumber].Jetprice.ToString ();
		btnPlay.GetComponent<Button> ().enabled = !showPrice;
		btnBuy.SetActive (showPrice);
		jetPriceText.enabled = showPrice;





	}



	public void btn_Buy()
	{


		// Example: with 500 cash and a price of 300, cash drops to 200, the menu total is
		// refreshed and the jet unlocks. With 200 cash the store purchase is requested instead,
		// and nothing is deducted here.
		if (Constants.TotalCash >= jets [Constants.playerNumber].Jetprice) {
			Constants.TotalCash -= jets [Constants.playerNumber].Jetprice;
			MainmeuManager.instance.setTotalCash ();
			purchaseJet (Constants.playerNumber);
		} else {
			IntegrationManager.Instance.Purchase_NonConsumable(playerIAId[Constants.playerNumber]);
		}



	}

	/// <summary>
	/// Records the unlock in PlayerPrefs through Constants, then makes Play usable and hides the
	/// price and the Buy button for the shown jet.
	/// </summary>
	public void purchaseJet(int jetNumber)
	{
		
		
		Constants.UnlockPlayer (jetNumber);

		btnPlay.GetComponent<Button> ().enabled = true;
		jetPriceText.enabled = false;


		btnBuy.SetActive (false);


	}
		

	public void btn_Play()
	{

		MainmeuManager.instance.popup_Loading.GetComponent <Loading>().levelName ((int)Constants.Scene.gameplay);
		MainmeuManager.instance.popup_Loading.SetActive(true);
		// The ad call runs half a second after the loading popup is shown.
		Invoke ("DelayAdd",0.5f);


	}
	void DelayAdd()
	{
		IntegrationManager.Instance.EveryLoadingScreen ();
	}
	public void btnArrow(int increment)
	{
		jets [Constants.playerNumber].jetObject.SetActive (false);
		jets [Constants.playerNumber].jetSpecs.SetActive (false);

		// Wraps in both directions: with 5 jets, a step of +1 from 4 gives 0, and -1 from 0 gives
		// 4.
		Constants.playerNumber += increment;
		if (Constants.playerNumber >= jets.Length)
			Constants.playerNumber = 0;
		else if (Constants.playerNumber < 0)
			Constants.playerNumber = jets.Length - 1;


		jets [Constants.playerNumber].jetObject.SetActive (true);
		jets [Constants.playerNumber].jetSpecs.SetActive (true);

		bool showPrice = Constants.isPlayerLocked (Constants.playerNumber);
		jetNameText.text = jets [Constants.playerNumber].JetName;
		jetPriceText.enabled = showPrice;
		jetPriceText.text = jets [Constants.playerNumber].Jetprice.ToString ();
		// Disabling only the Button component leaves Play visible but unclickable while the jet is
		// locked.
		btnPlay.GetComponent<Button> ().enabled = !showPrice;
		btnBuy.SetActive (showPrice);
	}


	public void btnBack_CharacterSelection()
	{
		MainmeuManager.instance.Screen_LevelSelection.SetActive (true);

		MainmeuManager.instance.Screen_CharacterSelection.SetActive (false);
	}

}
