using UnityEngine;

public class JamboCoinRotationWScript : MonoBehaviour {
    GameState gameManagerState;
	// Use this for initialization
	void Start () {
        gameManagerState = GameObject.Find("GameManager").GetComponent<GameState>();
	}
	
	// Update is called once per frame
	void Update () {
        if (gameManagerState.gameStateObj == GameState.GameStateEnum.GameStart)
        {
            // Spins at 120 degrees per second around the world up axis, so one full turn takes 3
            // seconds.
            transform.Rotate(Vector3.up * 120 * Time.deltaTime, Space.World);
        }        
	}
}
