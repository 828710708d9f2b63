/*
 * Plays queued CameraPath cinematics in turn: Enqueue adds to the active controller's queue, and
 * each Update takes the next path when idle and moves between neighbouring points by the elapsed
 * share of its time.
 */
using UnityEngine;
using System.Collections.Generic;

public class CameraController : MonoBehaviour {

	Queue<CameraPath> _queue = new Queue<CameraPath>();

	CameraPath _path;
	float _time;

	public static void Enqueue (CameraPath path)
	{
		FindObjectOfType<CameraController>()._queue.Enqueue(path);
	}

	void Update ()
	{
		if (_path == null) {
			if (_queue.Count == 0)
				return;
			_path = _queue.Dequeue();
			_time = 0;
		}

		_time += Time.deltaTime;
		var t = _time / _path.time * (_path.points.Length - 1);
		var i = System.Math.Min((int)t, _path.points.Length - 2);
		transform.position = Vector3.Lerp(_path.points[i].position, _path.points[i + 1].position, t - i);
		if (_time >= _path.time)
			_path = null;
	}
}
