using UnityEngine;

public class RayRotationScript : MonoBehaviour {
	private GameState gameManagerState;
	// Use this for initialization
	void Start () {
		gameManagerState=GameObject.Find("GameManager").GetComponent<GameState>();
	}
	
	// Update is called once per frame
	void Update () {
		if(gameManagerState.gameStateObj==GameState.GameStateEnum.GameStart){
			// Spins about world Z at 120 degrees per second, only while the game state is
			// GameStart.
			transform.Rotate(Vector3.forward*120*Time.deltaTime,Space.World);
		}
	}
}
