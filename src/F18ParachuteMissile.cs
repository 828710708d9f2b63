/*
 * On PlayEvent, queues the MissileAttacker's cinematic. After 2.3 seconds it switches the escort
 * from following the player to the kamikaze dive and shows the parachute.
 */
using UnityEngine;

public class F18ParachuteMissile : MonoBehaviour {

	[SerializeField] F18FollowPlayer _followPlayer;
	[SerializeField] F18Kamikaze _kamikaze;
	[SerializeField] MissileAttacker _missileAttacker;

	[SerializeField] ParachuteSetUp _parachute = default (ParachuteSetUp);

	[SerializeField] float _impactTimer;

	bool _shootParachute;

	public CameraPath _cinematic;
	
	void Update ()
	{
		if (!_shootParachute) 
			return;

	}

	
	public void PlayEvent ()
	{
		PlayCinematics ();
		Invoke ("Shoot", 2.3f);
	}

	public void PlayCinematics ()
	{
		CameraController.Enqueue (_missileAttacker.cinematic);
	}

	public void Shoot ()
	{
		// Disabling the follow behaviour first stops it from fighting the kamikaze motion for the
		// transform.
		_followPlayer.enabled = false;
		_kamikaze.enabled = true;
		_shootParachute = true;

	
		_parachute.gameObject.SetActive (true);
		_shootParachute = false;
	}
}
