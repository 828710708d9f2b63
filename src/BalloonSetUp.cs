/*
 * Gives the renderer a random material from the serialized array at start.
 */
using UnityEngine;

public class BalloonSetUp : MonoBehaviour {

	[SerializeField]
	Material[] _materials;
	void Start () {
		renderer.material = _materials[Random.Range(0, _materials.Length)];
	}
}
