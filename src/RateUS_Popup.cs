using UnityEngine;

/// <summary>
/// Asks for a store rating until the player has rated once; the choice is kept in PlayerPrefs.
/// </summary>
public class RateUS_Popup : MonoBehaviour {

	public static RateUS_Popup instance;

	public GameObject popup;

	void Awake () {
		instance = this;
	}

	public void CheckRateUS ()
	{
		if (PlayerPrefs.GetInt ("Rated", 0) == 0)
			popup.SetActive (true);
	}

	public void btnRateClick ()
	{
		Application.OpenURL ("http://studio.example/store/");
		PlayerPrefs.SetInt ("Rated", 1);
		popup.SetActive (false);
	}
}
