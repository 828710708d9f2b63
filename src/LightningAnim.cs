/*
 * Flickers lightning through the global shader float "_Brightness", setting it to _lightIntensity
 * for a random blink length after a random wait, then back to zero before drawing a new wait.
 */
using UnityEngine;

public class LightningAnim : MonoBehaviour 
{
	private float _currentTime;
	private float _delay;
	private float _blink;

	[SerializeField]private float _minDelay = 0.5f;
	[SerializeField]private float _maxDelay = 3f;
	[SerializeField]private float _minBlink = 0.05f;
	[SerializeField]private float _maxBlink = 0.1f;
	[SerializeField]private float _lightIntensity = 0.5f;

	// Use this for initialization
	void Start () 
	{
		CalculateDelay();
	}

	/// <summary>
	/// Calculates the delay.
	/// </summary>
	private void CalculateDelay()
	{
		_delay = Random.Range (_minDelay, _maxDelay);
		_blink = Random.Range (_minBlink, _maxBlink);
		_currentTime = 0;
	}

	// Update is called once per frame
	void Update () 
	{
		_currentTime += Time.deltaTime;

		// Once the wait passes, brightness is set each frame while the blink counts down; with a
		// wait of 2 and a blink of 0.08, the flash lasts from about 2s to 2.08s.
		if(_currentTime > _delay)
		{
			Shader.SetGlobalFloat("_Brightness", _lightIntensity);

			_blink -= Time.deltaTime;

			//End blink
			if(_blink <= 0)
			{
				Shader.SetGlobalFloat("_Brightness", 0);
				CalculateDelay();
			}
		}
	}
}
