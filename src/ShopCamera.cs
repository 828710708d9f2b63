/*
 * Declares an empty camera component with no fields or behaviour of its own.
 */
using UnityEngine;

public class ShopCamera : MonoBehaviour
{
}
