using UnityEngine;

/// <summary>
/// The player's jet: flies while Active, forwards the HUD's controls to its flight and weapons, and
/// moves the level on when it reaches the current destination.
/// </summary>
public class PlayerController : MonoBehaviour {

	public bool Active = true;
	public FlightSystem flight;
	/// <summary>Cameras that ChangeView steps through; only one is active at a time.</summary>
	public GameObject[] Views;
	public float ReachDistance = 30;

	WeaponController weapon;
	int currentView;
	bool gyroscope;
	float turn;
	float throttle;

	void Awake () {
		weapon = GetComponent<WeaponController> ();
	}

	void Update () {
		if (!Active)
			return;
		// With the gyroscope on, the device's sideways tilt steers instead of the turn buttons.
		flight.Fly (gyroscope ? Input.acceleration.x : turn, throttle);

		Transform destination = GameManager.instance.currentLevel.getDestination ();
		if (destination && Vector3.Distance (transform.position, destination.position) < ReachDistance)
			GameManager.instance.currentLevel.NextDestination ();
	}

	public void btnGyroscope () { gyroscope = true; }
	public void Simple_Control () { gyroscope = false; }
	public void Shoot () { weapon.Shoot (); }
	public void ChangeWeapon () { weapon.ChangeWeapon (); }
	public void TurnControll (float value) { turn = value; }
	public void SpeedControll (float value) { throttle = value; }

	public void ChangeView ()
	{
		Views [currentView].SetActive (false);
		currentView = (currentView + 1) % Views.Length;
		Views [currentView].SetActive (true);
	}
}
