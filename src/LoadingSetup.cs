using UnityEngine;

/// <summary>
/// Entry scene that goes straight to the "test" scene.
/// </summary>
public class LoadingSetup : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
		Application.LoadLevel("test");
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
