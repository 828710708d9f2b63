/*
 * Fills a box with randomly placed balloon prefabs as an editor context-menu action. At run time
 * it moves itself 300 units above one of the scene's LandingHelper objects. Each spawn first
 * clears the BalloonSetUp children left by the previous run.
 */
using UnityEngine;
using System.Collections.Generic;

public class BalloonSpawner : MonoBehaviour {

	[SerializeField] GameObject _balloonPrefab;

	[SerializeField] Vector3 _max;
	[SerializeField] Vector3 _min;

	[SerializeField] int _amount;

	[ContextMenu("SpawnBalloons")]
	void SpawnBalloons ()
	{
		// The results are copied into a list before deleting, so the loop does not walk a
		// hierarchy it is changing.
		var oldBalloons = new List<BalloonSetUp>(transform.GetComponentsInChildren<BalloonSetUp>());
		foreach (var balloon in oldBalloons) {
			DestroyImmediate (balloon.gameObject);
		}

		for (int i = 0; i < _amount; i++) {
			var position = new Vector3(
				Random.Range(_min.x, _max.x),
				Random.Range(_min.y, _max.y),
				Random.Range(_min.z, _max.z)
			);

			RaycastHit hit;
			// The ray starts 1000 units above the random point and points down. The random y then
			// becomes a height above the first surface hit. For example, a y of 20 over ground at
			// 50 ends at 70.
			if (Physics.Raycast(position + Vector3.up * 1000, -Vector3.up, out hit)) {
				position += Vector3.up * hit.point.y;
			}

			var newBalloon = Instantiate(_balloonPrefab, position, Quaternion.identity) as GameObject;
			newBalloon.transform.parent = transform;
		}
	}

	void Start ()
	{
		var helpers = new List<LandingHelper>(FindObjectsOfType<LandingHelper>());
		transform.position = helpers[6].transform.position + Vector3.up * 300;
	}
}
