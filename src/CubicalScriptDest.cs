/*
 * DestTimeInerval deactivates the parent object together with all its children.
 */
using UnityEngine;

public class CubicalScriptDest : MonoBehaviour {
 
	void OnBecameInvisible()
	{
	}
	void DestTimeInerval()
	{
		transform.parent.gameObject.SetActiveRecursively(false);
	}
}
