/*
 * Shows a promoted-games panel once per app run. The first instance sets the static isDisplayed
 * flag and stays visible, while any later instance hides itself in Start. Opening a link, pressing
 * Escape or tapping play hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingGame_Manager : MonoBehaviour {

	public static bool isDisplayed;
    public static bool isClicked;
    // Use this for initialization
    void Start () {

		if (isDisplayed) { gameObject.SetActive (false); }

		isDisplayed = true;
	
	}

    public void OpenLink(string url)
    {
        if (IntegrationManager.Instance)
        {
            IntegrationManager.Instance.UpdateAnalytics("LoadingPanel_GamesClicked");
        }
        else{isClicked=true;}

        Application.OpenURL(url);
        gameObject.SetActive(false);

    }

    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            btnPlayClick();
        }
    }

    public void btnPlayClick()
    {

        gameObject.SetActive(false);
    }


}
