/*
 * Holds the shared game state that the player, walkers, coins and god rays poll each frame. On
 * Start it shows two god-ray objects under the main camera, then toggles them through Invoke: 35
 * seconds on, 15 seconds off, repeating.
 */
using UnityEngine;

public class GameState : MonoBehaviour {
	
	public enum GameStateEnum {
		None,
		GameStart,
		GameOver,
		GamePause	
	}
	/// <summary>
	/// Only GameStart lets the other scripts move or animate; PlayerScript sets GameOver.
	/// </summary>
	public GameStateEnum gameStateObj;
	GameObject GodRays1st;
	GameObject Godray2Nd;
	public bool BGChnger;
	// Use this for initialization
	void Start () {
		GodRays1st = GameObject.Find("/MyCam/Main Camera/God_Rays01");
		Godray2Nd = GameObject.Find("/MyCam/Main Camera/God_Rays02");
		GodRayVisible();
	}
	
	void GodRayVisible()
	{
		GodRays1st.SetActive(true);
		Godray2Nd.SetActive(true);
		Invoke("GodRayIvisible",35);	
	}
	void GodRayIvisible()
	{
		GodRays1st.SetActive(false);
		Godray2Nd.SetActive(false);
		Invoke("GodRayVisible",15);
	}
}
