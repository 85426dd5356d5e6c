/*
 * Tutorial follow camera tracking PlayerTutorialGB: in GameStart, x eases toward the target over
 * about 0.2 seconds, and y eases toward 6 units above it only while that player is grounded,
 * otherwise holding its height.
 */
using UnityEngine;

public class CamFollowScriptTutorail : MonoBehaviour {
	
	public Transform target;
	private Transform thisTransform;
	float smoothTime = 0.2f;
	/// <summary>
	/// The x and y SmoothDamp velocities, kept between frames through ref so the easing stays
	/// continuous.
	/// </summary>
	Vector2 velocity;
	Vector3 temp;
	private GameObject Myplayer;
	GameObject gameManager;
	GameState gameState;
	PlayerTutorailScript characterScript;
	
	// Intialize all data in this phase
	void Start () 
	{
		Myplayer = GameObject.Find("PlayerTutorialGB");
		thisTransform = transform;
		temp.z = thisTransform.position.z;
		gameManager = GameObject.Find("GameManager");
		gameState = gameManager.GetComponent<GameState>();
		characterScript = Myplayer.GetComponent<PlayerTutorailScript>();
	}
	
	void Update()
	{
		if(gameState.gameStateObj == GameState.GameStateEnum.GameStart)
		{
			if(characterScript.IsGrounded == true)
			{
			temp.x = Mathf.SmoothDamp(thisTransform.position.x, target.position.x,ref velocity.x, smoothTime);
			temp.y = Mathf.SmoothDamp(thisTransform.position.y, target.position.y + 6, ref velocity.y, smoothTime);
			thisTransform.position =temp;
			}
			else
			{
				temp.x = Mathf.SmoothDamp(thisTransform.position.x, target.position.x,ref velocity.x, smoothTime);
				temp.y = thisTransform.position.y;
				thisTransform.position =temp;
				
			}
		}
		
	}
}
