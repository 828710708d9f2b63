/*
 * Tracks the player's segment of the helper chain: Start finds the plane, and each Update moves
 * _current on once the player is past the next helper along the segment, never beyond the last
 * pair, so NextHelper stays in range.
 */
using UnityEngine;

public class LandingGuide : MonoBehaviour {

	[SerializeField] LandingHelper[] _helpers;

	int _current;
	Transform _player;

	public LandingHelper CurrentHelper { get { return _helpers[_current]; } }
	public LandingHelper NextHelper { get { return _helpers[_current + 1]; } }

	void Start ()
	{
		_player = FindObjectOfType<AirplaneController>().transform;
	}

	void Update ()
	{
		var next = NextHelper.transform.position;
		if (_current + 2 < _helpers.Length && Vector3.Dot(_player.position - next, next - CurrentHelper.transform.position) > 0)
			_current++;
	}

	public void ClosestPointOnLine (Vector3 point, Vector3 lineStart, Vector3 lineEnd, out Vector3 closest)
	{
		var line = lineEnd - lineStart;
		closest = lineStart + line * (Vector3.Dot(point - lineStart, line) / Vector3.Dot(line, line));
	}
}
