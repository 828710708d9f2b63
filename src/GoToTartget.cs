/*
 * Makes an object fly straight at the player's airplane from a fixed start point. It also predicts
 * where it will be so missiles can lead it.
 */
using UnityEngine;

public class GoToTartget : MonoBehaviour {

	Transform _target;

	[SerializeField] float speed;

	void Start ()
	{
		_target = FindObjectOfType<AirplaneController>().transform;

		transform.position = new Vector3(1000, 600, 5000);
	}

	void Update ()
	{
		var direction = (_target.position - transform.position).normalized;
		
		transform.position += direction * speed * Time.deltaTime;
		transform.forward = direction;
	}

	public Vector3 InterceptPosition (float timeToIntercept)
	{
		var direction = (_target.position - transform.position).normalized;

		// The prediction assumes 100 units per second along the current heading toward the
		// airplane, regardless of the speed field.
		return transform.position + (direction * timeToIntercept * 100);
	}
}
