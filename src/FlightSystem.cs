using UnityEngine;

/// <summary>
/// Moves a jet forward at Speed and turns it; throttle changes Speed between SpeedMin and SpeedMax.
/// </summary>
public class FlightSystem : MonoBehaviour {

	public float Speed = 40;
	public float SpeedMin = 20;
	public float SpeedMax = 100;
	public float Acceleration = 20;
	/// <summary>Degrees a second at full turn input.</summary>
	public float TurnSpeed = 60;

	/// <summary>turn and throttle run from -1 to 1: left or slower to right or faster.</summary>
	public void Fly (float turn, float throttle)
	{
		Speed = Mathf.Clamp (Speed + throttle * Acceleration * Time.deltaTime, SpeedMin, SpeedMax);
		transform.Rotate (Vector3.up, turn * TurnSpeed * Time.deltaTime);
		transform.position += transform.forward * (Speed * Time.deltaTime);
	}
}
