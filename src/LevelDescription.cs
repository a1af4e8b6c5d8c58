/*
 * Puts task text on the mission panel, and DeactiveDescription hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelDescription : MonoBehaviour {




	public Text descriptionText;
	
	public void SetDescription (string description)
	{
		descriptionText.text = description;			
	}

	void DeactiveDescription () {
		gameObject.SetActive(false);			
	}

}
