using UnityEngine;

/// <summary>
/// Weapons of a jet or an enemy: each shot spends one round of the current weapon and damages the
/// first DamageManager in front within its range.
/// </summary>
public class WeaponController : MonoBehaviour {

	[System.Serializable]
	public class Weapon
	{
		public string Name;
		public Sprite Icon;
		public int Ammo;
		public int Damage;
		public float Range;
	}

	public Weapon[] WeaponLists;
	public int CurrentWeapon;

	void Start () {
		ShowAmmo ();
	}

	public void Shoot ()
	{
		Weapon weapon = WeaponLists [CurrentWeapon];
		if (weapon.Ammo <= 0)
			return;
		weapon.Ammo--;
		ShowAmmo ();

		foreach (DamageManager target in FindObjectsOfType<DamageManager> ()) {
			Vector3 toTarget = target.transform.position - transform.position;
			// In front means within about 25 degrees of the forward direction.
			if (target.gameObject != gameObject && toTarget.magnitude <= weapon.Range && Vector3.Dot (transform.forward, toTarget.normalized) > 0.9f) {
				target.ApplyDamage (weapon.Damage);
				return;
			}
		}
	}

	public void ChangeWeapon ()
	{
		CurrentWeapon = (CurrentWeapon + 1) % WeaponLists.Length;
		ShowAmmo ();
	}

	void ShowAmmo ()
	{
		// Only the player's ammo is on the HUD.
		if (GetComponent<PlayerController> ())
			GameUI.instance.SetAmmo (WeaponLists [CurrentWeapon].Ammo);
	}
}
