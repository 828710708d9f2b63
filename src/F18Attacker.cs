/*
 * Makes an enemy jet that fires its F18Missile once when the player's airplane comes within 1600
 * units. Explode, which F18Missile calls on a hit, breaks it into physics debris. Awake detaches
 * the grandparent object and finds the player. Update then watches the distance and starts the
 * missile's event a single time.
 */
using UnityEngine;

public class F18Attacker : MonoBehaviour {

	[SerializeField] F18Missile _missile = default(F18Missile);

	Transform _target = default(Transform);

	bool _shot = false;

	[SerializeField] Renderer[] _renderers = default(Renderer[]);
	[SerializeField] GameObject _explosion = default (GameObject);
	[SerializeField] Material _explodedF18 = default(Material);

	bool exploded = false;

	public void Explode ()
	{
		// This guard makes repeat hits harmless, so the debris is not rebuilt or pushed a second
		// time.
		if (exploded) return;

		exploded = true;

		// Each renderer gets a Rigidbody and a collider, a blast push and a backward kick, and is
		// unparented. This lets the pieces survive when the parent is hidden below.
		foreach (var r in _renderers) {
			r.material = _explodedF18;
			r.gameObject.AddComponent<Rigidbody>();
			r.gameObject.AddComponent<BoxCollider>();
			r.rigidbody.AddExplosionForce(400, r.transform.position, 300);
			r.rigidbody.AddForce(- transform.forward * 200, ForceMode.VelocityChange);
			r.transform.parent = null;
		}

		// The explosion is unparented before activation so that hiding the jet's parent does not
		// hide it too.
		_explosion.transform.parent = null;
		_explosion.SetActive (true);

		transform.parent.gameObject.SetActive (false);
		_missile.gameObject.SetActive (false);
	}

	void Awake ()
	{
		transform.parent.parent = null;
		_target = FindObjectOfType<AirplaneController>().transform;
	}

	void Update ()
	{
		if (_shot) return;

		if ((_target.position - transform.position).magnitude < 1600) {
			_shot = true;
			if (_missile != null)
				_missile.PlayEvent ();
		}
	}
}
