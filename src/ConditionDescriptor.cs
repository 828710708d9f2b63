/*
 * A ScriptableObject asset that groups flight tuning values under Inspector headers: environment
 * turbulence, control-surface errors, thrust and control strength, speed-based lift and control
 * curves, drag rates, flap effects and an input-assist switch.
 */
using UnityEngine;

public class ConditionDescriptor : ScriptableObject {

	[Header("Environment")]
	public float turbulency;

	[Header("Airplane Defect")]
	public Vector2 aileronError;
	public float rudderError;

	[Header("Airplane General")]
	public float maxThrust;
	public float aileronStreng;
	public float rudderStreng;

	[Header("Airplane Aerodynamics")]
	public AnimationCurve liftBySpeed;
	public AnimationCurve controlBySpeed;
	
	// Air Resistance
	[Header("Air Resistance")]
	public float forwardDragRate;
	public float perpendicularDragRate;
	public float verticalDragRate;
	
	// Flaps
	public float flapsDragRate;
	public float flapsExtraLift;
	
	// Etc
	[Header("Etc")]
	public bool inputAssist;
	
}
