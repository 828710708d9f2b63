/*
 * Advances the global shader value "_TimeInput" by frame time times _speed, wrapping to zero after
 * passing 1.
 */
using UnityEngine;

public class WaterAnim : MonoBehaviour 
{
	private float _currentTime;
	[SerializeField]private float _speed = 0.002f;

	// Update is called once per frame
	void Update () 
	{
		_currentTime += Time.deltaTime * _speed;
		
		if(_currentTime > 1f)
		{
			_currentTime = 0;
		}
		
		Shader.SetGlobalFloat("_TimeInput", _currentTime);
	}
}
