/*
 * Data for one cinematic: the points the camera passes and the seconds the pass takes.
 */
using UnityEngine;

public class CameraPath : MonoBehaviour {

	public Transform[] points;
	public float time;
}
