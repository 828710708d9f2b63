/*
 * Jitters the body randomly each physics step while movement is set, and blasts it loose when a
 * collision involves the masked layer.
 */
using UnityEngine;

public class BallonBehaviour : MonoBehaviour {

	[SerializeField]
	LayerMask _layer;
	Vector3 _force;
	public bool movement;
	void Start () {
	
	}
	void FixedUpdate()
	{
		if (movement) {
			rigidbody.AddForce(new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), Random.Range(-1f, 1f)), ForceMode.VelocityChange);
		}
	}
	void OnCollisionEnter(Collision collision) 
	{
		// Shifting 1 by the layer index gives that layer's mask bit; either collider may match.
		if ((((1 << collision.contacts[0].thisCollider.gameObject.layer) & _layer.value) != 0) || (((1 << collision.contacts[0].otherCollider.gameObject.layer) & _layer.value) != 0))
		{
			_force = new Vector3(0, 0, 0);
			rigidbody.constraints = RigidbodyConstraints.None;
			rigidbody.AddExplosionForce(1000f, transform.position, 100f);
		}
	}
}
