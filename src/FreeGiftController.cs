/*
 * Declares a component with no fields or methods, so adding it has no effect.
 */
using UnityEngine;

public class FreeGiftController : MonoBehaviour {
}
