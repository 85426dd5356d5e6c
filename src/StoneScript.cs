/*
 * Declares a component with no members of its own.
 */
using UnityEngine;

public class StoneScript : MonoBehaviour {
}
