using UnityEngine;

public class Splash : MonoBehaviour {
	public GameObject loadingObj;

	public void TapToContinue(){
		
		// Builds index 1 is handed to the loading object before it is shown.
		loadingObj.GetComponent<Loading> ().levelName (1);
		loadingObj.SetActive (true);
	}
}
