/*
 * Shows one random line from the list each time the object is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class HelpText : MonoBehaviour {

	public Text text;
	public string[] textToDisplayOnEnable;

	void OnEnable(){
		text.text = textToDisplayOnEnable [Random.Range (0, textToDisplayOnEnable.Length)];
	}
}
