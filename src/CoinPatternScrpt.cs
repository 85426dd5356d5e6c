using UnityEngine;

/// <summary>
/// Remembers the pattern's starting local position and puts it back each time the pattern is
/// re-enabled.
/// </summary>
public class CoinPatternScrpt : MonoBehaviour {
	
	private bool started;
	private Vector3 pos;
	
	// Use this for initialization
	void Start () {
		pos = transform.localPosition;
		started = true;
	}
	
	void OnEnable(){
		// The started flag stops the first OnEnable, which runs before Start, from applying a
		// zero position.
		if(started){
			transform.localPosition = pos;
		}
	}
	
	public Vector3 CoinInitialPosition{
		get{
			return pos;
		}
	}
}
