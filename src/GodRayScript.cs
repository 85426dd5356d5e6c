/*
 * Runs two god-ray animation clips on this object. Both start frozen at speed zero, and on every
 * GameStart frame they are set to 0.2 and 0.05. StopGoodRay saves their times and freezes them.
 * ResumeGodRayAnim writes the saved times back, and the next GameStart frame restores their
 * speeds.
 */
using UnityEngine;

public class GodRayScript : MonoBehaviour {
	
	public float animSpeed, animSpeedSec;
	GameObject gameManager;
	
	// Use this for initialization
	void Start () {
		animSpeed = 0.0f;
		animSpeedSec = 0.0f;
		gameManager = GameObject.Find("GameManager");
		animation["1fstGodRayAnim"].speed = animSpeed;
		animation["2NdAnim"].speed = animSpeedSec;
	}
	
	// Update is called once per frame
	void Update () {
		if(gameManager.GetComponent<GameState>().gameStateObj == GameState.GameStateEnum.GameStart)
		{
			animSpeed = 0.2f;
			animSpeedSec = 0.05f;
			animation["1fstGodRayAnim"].speed = animSpeed;
			animation["2NdAnim"].speed = animSpeedSec;
		}
	}
	
	float CurrentTimebg1, CurrentTimebg2;
	public void StopGoodRay()
	{
		// The saved times let ResumeGodRayAnim put both clips back at the frames where they
		// stopped.
		CurrentTimebg1 = animation["1fstGodRayAnim"].time;
		CurrentTimebg2 = animation["2NdAnim"].time;
		
		animation["1fstGodRayAnim"].speed = 0;
		animation["2NdAnim"].speed = 0;
	}
	
	public void ResumeGodRayAnim()
	{
		animation["1fstGodRayAnim"].time = CurrentTimebg1;
		animation["2NdAnim"].time = CurrentTimebg2;
	}
}
