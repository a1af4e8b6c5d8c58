using UnityEngine;

/// <summary>
/// Hit points of a jet or an enemy: at 0 an enemy scores and is removed, the player's jet ends the
/// game.
/// </summary>
public class DamageManager : MonoBehaviour {

	public int HP = 100;
	public int Score = 10;

	public void ApplyDamage (int damage)
	{
		// Already destroyed: later hits change nothing.
		if (HP <= 0)
			return;
		HP = Mathf.Max (HP - damage, 0);
		if (HP > 0)
			return;

		if (GetComponent<PlayerController> ()) {
			GameManager.instance.GameOver ();
		} else {
			GameManager.instance.AddScore (Score);
			Destroy (gameObject);
		}
	}
}
