using UnityEngine;

public class FXPowerAnim : MonoBehaviour {
	
	
	
	
	
	
	
	
	// Use this for initialization
	void Start () {
		
	
		// Power-up effect plays at one and a half speed.
		animation["Powerup"].speed = 1.5f;
	
	}
	
	
}
