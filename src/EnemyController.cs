using UnityEngine;

/// <summary>
/// An enemy turns to the player's jet and fires at it with its WeaponController while the jet is
/// within range of its current weapon.
/// </summary>
public class EnemyController : MonoBehaviour {

	/// <summary>Seconds between shots.</summary>
	public float FireInterval = 1;

	WeaponController weapon;
	float nextFire;

	void Awake () {
		weapon = GetComponent<WeaponController> ();
	}

	void Update () {
		PlayerController player = GameUI.instance.play;
		if (!player || Time.time < nextFire || Vector3.Distance (player.transform.position, transform.position) > weapon.WeaponLists [weapon.CurrentWeapon].Range)
			return;
		nextFire = Time.time + FireInterval;
		transform.LookAt (player.transform);
		weapon.Shoot ();
	}
}
