using UnityEngine;

public class Splash : MonoBehaviour {
	public GameObject loadingObj;

	public void TapToContinue(){
		
		// The scene to load is handed to the loading object before it is shown.
		loadingObj.GetComponent<Loading> ().levelName ((int)Constants.Scene.menu);
		loadingObj.SetActive (true);
	}
}
