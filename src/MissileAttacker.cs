/*
 * Kamikaze target carrying the camera path the level builds for its cinematic.
 */
using UnityEngine;

public class MissileAttacker : MonoBehaviour {

	public CameraPath cinematic;
}
