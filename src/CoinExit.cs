/*
 * Deactivates the parent coin pattern once this marker leaves view, first turning back on any
 * children that were switched off.
 */
using UnityEngine;

public class CoinExit : MonoBehaviour {
	
	private GameObject coinPattern;
	
	void Start () {
		coinPattern = transform.parent.gameObject;
	}
	
	void OnBecameInvisible() {
		coinPattern.active = false;
			foreach(Transform child in coinPattern.transform){
				if(child.gameObject.activeSelf == false){
					child.gameObject.active = true;
				}
			}
	}

}
