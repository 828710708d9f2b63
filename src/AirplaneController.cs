/*
 * Marks the player's plane, which LandingGuide finds by type, and holds its aerodynamics.
 */
using UnityEngine;

public class AirplaneController : MonoBehaviour {

	public ConditionDescriptor aerodynamics;
}
