/*
 * Empty marker for the approach waypoints that LandingGuide steps through in order.
 */
using UnityEngine;

public class LandingHelper : MonoBehaviour {
}
