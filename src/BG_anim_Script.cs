/*
 * Runs two background layer clips: both speeds start at zero, and each frame in the GameStart
 * state they are set to 0.3 and 0.12, so layer 1 moves 2.5 times as fast as layer 2.
 */
using UnityEngine;

public class BG_anim_Script : MonoBehaviour {
	GameObject gameManager;
	public float animSpeed;
	public float animSpeednew;
	float CurrentTimebg1;
	float CurrentTimebg2;
	// Use this for initialization
	void Start () {
		gameManager = GameObject.Find("GameManager");
		animSpeed = 0;
		animSpeednew = 0;
		animation["Jungle_Layer_01_movement"].speed = animSpeed;
		animation["Jungle_Layer_02_movement"].speed = animSpeednew;
		
	}
	
	void Update ()
	{
		if(gameManager.GetComponent<GameState>().gameStateObj == GameState.GameStateEnum.GameStart)
		{
			animSpeed = .3f;
			animSpeednew = .12f;
			animation["Jungle_Layer_01_movement"].speed = animSpeed;
			animation["Jungle_Layer_02_movement"].speed = animSpeednew;		
		}
	}
	
	public void StopBgAnim()
	{
		// Clip times are saved before the speeds are zeroed; Update raises the speeds again on any
		// frame in GameStart.
		CurrentTimebg1 = animation["Jungle_Layer_01_movement"].time;
		CurrentTimebg2 = animation["Jungle_Layer_02_movement"].time;
		animation["Jungle_Layer_01_movement"].speed = 0;
		animation["Jungle_Layer_02_movement"].speed = 0;
	}
	public void ResumeBgAnim()
	{
		animation["Jungle_Layer_01_movement"].time = CurrentTimebg1;
		animation["Jungle_Layer_02_movement"].time = CurrentTimebg2;
	}
	
}
