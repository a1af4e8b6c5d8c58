using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loading screen: once shown it stays up for a second, then loads the build index given to
/// levelName.
/// </summary>
public class Loading : MonoBehaviour {

	int sceneIndex;

	public void levelName (int buildIndex)
	{
		sceneIndex = buildIndex;
	}

	void OnEnable () {
		Invoke ("LoadScene", 1.0f);
	}

	void LoadScene ()
	{
		SceneManager.LoadScene (sceneIndex);
	}
}
