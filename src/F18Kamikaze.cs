/*
 * Makes a jet that dives into a MissileAttacker. On touching a collider tagged with "Target", it
 * breaks apart and hides the attacker.
 */
using UnityEngine;



public class F18Kamikaze : MonoBehaviour {
	
	[SerializeField] MissileAttacker _target;

	[SerializeField] float _time;

	Transform _targetTransform;

	[SerializeField] Renderer[] _renderers = default(Renderer[]);
	[SerializeField] GameObject _explosion = default (GameObject);
	[SerializeField] Material _explodedF18 = default(Material);
	
	bool exploded = false;

	void Start ()
	{
		// _target must be assigned, because Update reads this cached transform.
		_targetTransform = _target.transform;
	}

	public void Explode ()
	{
		if (exploded) return;

		exploded = true;
		
		// The pieces get physics and are unparented so they fall free.
		foreach (var r in _renderers) {
			r.material = _explodedF18;
			r.gameObject.AddComponent<Rigidbody>();
			r.gameObject.AddComponent<BoxCollider>();
			r.transform.parent = null;
		}

		_explosion.SetActive (true);
		_target.gameObject.SetActive (false);
	}

	void Update ()
	{
		if (_time < 0 || _time >= 1 &&!exploded) return;

		// _time grows by 0.1 per second and serves as the Lerp fraction. Starting from 0, the jet
		// covers an ever larger share of the remaining gap, reaching the full target after about
		// ten seconds.
		_time += Time.deltaTime * 0.1f;
	

		transform.position = 
			Vector3.Lerp (transform.position, _targetTransform.position, _time);
		transform.forward = (_targetTransform.position - transform.position).normalized;
	}

	void OnTriggerEnter (Collider collider)
	{
		if (collider.gameObject.tag.Contains("Target")) {
			Explode();
		}
	}
}
