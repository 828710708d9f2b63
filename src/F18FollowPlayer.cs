/*
 * Flies an escort jet at a fixed offset from a guide point on the landing route. Each frame,
 * _target is placed at the player's projection onto the line between the LandingGuide's current
 * and next helpers, facing the next helper. This object then eases toward the offset position.
 * Start detaches it and runs one step right away.
 */
using UnityEngine;

public class F18FollowPlayer : MonoBehaviour {

	[SerializeField] Transform _target;

	[SerializeField] float _forwardOffset;
	[SerializeField] float _sideOffset;
	[SerializeField] float _upOffset;

	[SerializeField] float _speed;

	LandingGuide _landingGuide;
	Transform _player;

	void Start ()
	{
		transform.parent = null;

		_landingGuide = FindObjectOfType<LandingGuide>();
		_player = FindObjectOfType<AirplaneController>().transform;

		CalculateTarget ();
		CalculateNewPos ();
	}

	void Update ()
	{
		if (_target == null)
			return;

		CalculateTarget ();
		CalculateNewPos ();
	}

	void CalculateTarget ()
	{
		var point = Vector3.zero;
		_landingGuide.ClosestPointOnLine (
			_player.position,
			_landingGuide.CurrentHelper.transform.position,
			_landingGuide.NextHelper.transform.position,
			out point
		);

		_target.position = point;
		_target.forward = (_landingGuide.NextHelper.transform.position - point).normalized;
	}

	void CalculateNewPos () 
	{
		// The offset is applied in _target's local axes, so "forward" means along the route toward
		// the next helper.
		var newPos = _target.forward * _forwardOffset +
			_target.right * _sideOffset + 
				_target.up * _upOffset + 
				_target.position;
		// The blend factor is deltaTime times _speed. At 60 fps with _speed 6 it is 0.1, so each
		// frame covers a tenth of the remaining distance.
		transform.forward = Vector3.Lerp(transform.forward, (newPos - transform.position).normalized, 
		                                 Time.deltaTime * _speed);
		transform.position = Vector3.Lerp(transform.position, newPos, Time.deltaTime * _speed);
	}

}
