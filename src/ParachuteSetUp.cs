/*
 * Empty component marking the parachute object handed to F18ParachuteMissile.
 */
using UnityEngine;

public class ParachuteSetUp : MonoBehaviour {
}
