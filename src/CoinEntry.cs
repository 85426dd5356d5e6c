using UnityEngine;

/// <summary>
/// Placed as a child of a coin pattern; when it comes into view it switches the whole pattern back
/// on.
/// </summary>
public class CoinEntry : MonoBehaviour {
	
private GameObject coinPattern;

	void Start () {
		coinPattern = transform.parent.gameObject;
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnBecameVisible() {
		Debug.Log("Visible");
		coinPattern.SetActiveRecursively(true);
	}

}
