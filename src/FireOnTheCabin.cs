/*
 * Starts the airplane at turbulence 0.25. After _startFire seconds it swaps the smoke for fire and
 * raises turbulence to 1.
 */
using UnityEngine;

public class FireOnTheCabin : MonoBehaviour {

	[SerializeField] ParticleSystem _smoke;

	[SerializeField] ParticleSystem _fire;

	[SerializeField] float _startFire;

	AirplaneController _airplaneController;

	float _timer = 0;

	void Start ()
	{
		_airplaneController = FindObjectOfType<AirplaneController>();
		_airplaneController.aerodynamics.turbulency = 0.25f;
	}

	void Update ()
	{
		// Once the timer passes _startFire, this early return keeps StartFire from running again.
		if (_timer > _startFire)
			return;

		_timer += Time.deltaTime;

		if (_timer >= _startFire) {
			StartFire();
		}
	}

	void StartFire ()
	{
		_smoke.gameObject.SetActive (false);
		_fire.gameObject.SetActive (true);
		_airplaneController.aerodynamics.turbulency = 1f;
	}
}
