using UnityEngine;

public class DestroyTerrainScript : MonoBehaviour {
	
	// If this terrain is not not seen by any camera then it will be deactivate
	void OnBecameInvisible () {
		// Check avoids deactivating again when several renderers go invisible together.
		if(transform.parent.gameObject.activeSelf == true)
		{
		transform.parent.gameObject.SetActiveRecursively(false);
		}
	}
}
