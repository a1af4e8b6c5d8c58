/*
 * Runs one level's mission. An ordered task list gives each task an optional destination marker, a
 * kill target and a description, and a countdown ends the game when it reaches zero.
 * NextDestination advances to the next task; after the last task it unlocks the next level and
 * completes the game. Kill counts from GameManager advance the kill tasks.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Level : MonoBehaviour {

	public Transform playerStartPosition;

	public float levelTime;

	public float LevelReward;

	[System.Serializable]
	public class Tasks{
		public string description;
		public Transform destination;
		public int PlanesTokill;
	}

	public List<Tasks> tasks;

	/// <summary>
	/// Index of the active task; it equals tasks.Count once every task is done.
	/// </summary>
	int destinationIndex;

	float timeLeft;

	// Use this for initialization
	void Start () {

		Initilize ();
	
	}

	void Initilize()
	{

		for (int i = 0; i < tasks.Count; i++) {
			
			// Only the current task's destination is shown at a time; a kill-only task may have none.
			if (tasks[i].destination)
				tasks[i].destination.gameObject.SetActive(false);		}
		destinationIndex = 0;
		if (tasks [destinationIndex].destination)
			tasks [destinationIndex].destination.gameObject.SetActive (true);
		// An empty description leaves the mission panel as it is.
		if (tasks [destinationIndex].description != string.Empty) {
			
			GameUI.instance.missionDescription.GetComponent<LevelDescription>().SetDescription(tasks [destinationIndex].description);
			
			GameUI.instance.ShowDescription();
		}

		StartCoroutine (CountingTime (levelTime));

	}

	public void NextDestination()
	{
		if (tasks [destinationIndex].destination) {
			tasks [destinationIndex].destination.gameObject.SetActive (false);
		}
		destinationIndex++;
		// Reaching the end unlocks the next level index in PlayerPrefs before the completion
		// screen is shown.
		if (destinationIndex >= tasks.Count) {
			Debug.Log (" Level Complete");
			Constants.UnlockLevel(Constants.levelNumber+1);
			GameUI.instance.GameComplete();
		}
		else {
			if(tasks [destinationIndex].destination){
				tasks [destinationIndex].destination.gameObject.SetActive (true);
			}
			if(tasks [destinationIndex].description!=string.Empty)
			{

				GameUI.instance.missionDescription.GetComponent<LevelDescription>().SetDescription(tasks [destinationIndex].description);
				
				GameUI.instance.ShowDescription();
			}

		}
	}


	public void PlayerKillCout(int totalPersonKilled)
	{
		Debug.Log ("Next next destination check");
		// The index check stops kills after completion from advancing again. Example: a task
		// needing 3 kills moves on at the third kill, and a task needing 0 moves on at any kill.
		if (destinationIndex < tasks.Count && tasks [destinationIndex].PlanesTokill <= totalPersonKilled) {

						NextDestination ();
				}
	}

	public Transform getDestination()
	{

		if (tasks.Count > destinationIndex && tasks [destinationIndex].PlanesTokill <= 0) {
						return tasks [destinationIndex].destination.gameObject.transform;
				} else
						return null;
	}

	public void BuyCounting(float newTime)
	{
		// The running countdown is stopped before the new one starts, so only one timer ticks.
		StopAllCoroutines ();
		StartCoroutine (CountingTime (newTime));

	}
	IEnumerator CountingTime(float time)
	{

		timeLeft = time;
		GameUI.instance.SetTimeLeft (timeLeft);
		do {

			// A scaled wait, so the count stalls while the time scale is 0. For example, 60
			// seconds reaches 0 after 60 ticks, and then TimeOver runs.
			yield return new WaitForSeconds(1.0f);
			timeLeft -=1;
			GameUI.instance.SetTimeLeft (timeLeft);


		} while(timeLeft>0);

		GameUI.instance.TimeOver ();
	}
}
