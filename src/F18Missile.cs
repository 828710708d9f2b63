/*
 * Makes the missile an F18Attacker fires at its own F18Attacker target. PlayEvent queues a
 * cinematic and launches after 0.75 seconds. Shoot detaches the missile, shows its particles and
 * caches the target's GoToTartget. Update steers at 300 units per second toward a predicted point.
 */
using UnityEngine;

public class F18Missile : MonoBehaviour {

	[SerializeField] F18Attacker _target = default(F18Attacker);
	[SerializeField] GameObject _particle = default(GameObject);

	/// <summary>
	/// -1 keeps Update idle until Shoot sets it to 0. Growing by 0.02 per second, it stops the
	/// missile after 50 seconds.
	/// </summary>
	[SerializeField] float _time = -1;

	Transform _targetTransform;
	GoToTartget _targetGoToTarget;

	public CameraPath _cinematic;

	public void PlayEvent ()
	{
		PlayCinematic ();
		Invoke ("Shoot", 0.75f);
	}


	public void Shoot ()
	{
		_time = 0;
		transform.parent = null;
		_particle.SetActive (true);
		_targetTransform = _target.transform;
		_targetGoToTarget = _target.GetComponentInParent<GoToTartget>();
	}

	void Update ()
	{
		if (_time < 0 || _time >= 1) return;

		_time += Time.deltaTime * 0.02f;

		var distance = (_targetTransform.position - transform.position).magnitude;

		// The distance divided by 300 is the missile's time to reach the target. For example, 600
		// units gives 2 seconds, and that time is passed to InterceptPosition to lead the aim.
		var direction = (_targetGoToTarget.InterceptPosition(distance / 300) - transform.position).normalized;

		var step = direction * 300 * Time.deltaTime;

		transform.position += step;
		transform.LookAt (_targetTransform.position);
		// The model is turned 90 degrees about its local x axis after facing the target.
		transform.Rotate (90, 0, 0);
	}

	void OnTriggerEnter (Collider collider)
	{
		if (collider.gameObject.tag.Contains("Target")) {
			_target.Explode();
		}
	}

	public void PlayCinematic ()
	{
		CameraController.Enqueue (_cinematic);
	}
}
