/*
 * When Destroy is called, it hides the parent particle holder, and nothing is destroyed.
 */
using UnityEngine;

public class ParticleDestruct : MonoBehaviour {
	
	private GameObject particleHolder;
	
	void Destroy(){
		particleHolder = transform.parent.gameObject;
		particleHolder.SetActive(false);
	}
	
}
