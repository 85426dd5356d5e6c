/*
 * Turns the parent object off once this object's renderer is no longer seen by any camera.
 */
using UnityEngine;

public class LukaDeactivatePointScript : MonoBehaviour {
	
	void OnBecameInvisible()
	{
		if(transform.parent.gameObject.activeSelf)
		{
			transform.parent.gameObject.active = false;
		}
	}
}
