/*
 * Hides its own object 0.2 seconds after each activation, so switching it on shows a brief puff.
 */
using UnityEngine;
using System.Collections;

public class JumpPuffScript : MonoBehaviour {
	
	void OnEnable()
	{
		StartCoroutine(DeactivatePuff());
	}
	IEnumerator DeactivatePuff() {
		yield return new WaitForSeconds (0.2f);
		gameObject.active=false;
	}
}
