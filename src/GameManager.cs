/*
 * Sets up a play session in Awake. It activates the level picked by Constants.levelNumber, spawns
 * the jet picked by Constants.playerNumber at that level's start point and exposes itself through
 * the static instance. AddScore counts each kill and passes the running total to the level so kill
 * tasks can advance. GameOver shows the game over screen after a one-second delay.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {



	public int Score;
	public int Killed;

	public static GameManager instance;

	public GameObject[] Players;
	
	public GameObject[] Level;

	[HideInInspector]
	public Level currentLevel;


	void Awake(){

		instance = GetComponent<GameManager>();
		InitiateGame ();
	}

	// Use this for initialization
	void Start () {

		Score = 0;
		Killed = 0;

	}

	void InitiateGame()
	{
		currentLevel = Level [Constants.levelNumber].GetComponent<Level>();

		currentLevel.gameObject.SetActive (true);


		GameObject playerObject	= Instantiate(Players[Constants.playerNumber],currentLevel.playerStartPosition.position, new Quaternion ()) as GameObject;

		// getDestination returns null when the first task needs kills; the jet then keeps its start
		// heading.
		Transform destination = currentLevel.getDestination ();
		if (destination)
			playerObject.transform.LookAt (destination);

	}

	public void AddScore(int score)
	{
		Score += score;
		// Each call counts as one kill, whatever the score value.
		Killed += 1;
		if (GameUI.instance.KillCount)
			GameUI.instance.KillCount.text = Killed.ToString ();
		if(GameUI.instance.ScoresCount)
			GameUI.instance.ScoresCount.text = Score.ToString ();

		Debug.Log ("enemies kiiled Killed "+ Killed);
		currentLevel.PlayerKillCout (Killed);
	}

	public void GameOver()
	{
		Invoke ("showGameOver", 1.0f);
	}

	void showGameOver()
	{
		GameUI gameUI = (GameUI)FindObjectOfType (typeof(GameUI));
		if (gameUI) {
			gameUI.GameOverScreen ();
		}
	}


}
