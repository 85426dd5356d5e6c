/*
 * Makes the camera trail the target during play and freezes background effects at game over. In
 * GameStart, x eases toward the target with SmoothDamp over about 0.2 seconds, and y eases toward
 * 6 units above it only while the player is grounded, holding still during jumps; z keeps its
 * Start value.
 */
using UnityEngine;

public class CamFollowScript : MonoBehaviour {
	
	public Transform target;
	private Transform thisTransform;
	float smoothTime = 0.2f;
	/// <summary>
	/// Carries the x and y SmoothDamp velocities from frame to frame through ref.
	/// </summary>
	Vector2 velocity;
	Vector3 temp;
	private GameObject Myplayer;
	GameObject gameManager;
	GameState gameState;
	PlayerScript characterScript;
	
	public BG_anim_Script BgfirstReff;
	public BG_anim_Script BgfirstReff2;
	
	public GodRayScript GodrayScriptReff;
	public GodRayScript GodrayScriptReff2;
	// Intialize all data in this phase
	void Start () 
	{
		Myplayer = GameObject.Find("PlayerGB");
		thisTransform = transform;
		temp.z = thisTransform.position.z;
		gameManager = GameObject.Find("GameManager");
		gameState = gameManager.GetComponent<GameState>();
		characterScript = Myplayer.GetComponent<PlayerScript>();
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
		if(gameState.gameStateObj == GameState.GameStateEnum.GameOver)
		{
			// Called on every GameOver frame, for both god-ray and background pairs.
			GodrayScriptReff.StopGoodRay();
			BgfirstReff.StopBgAnim();
			
			GodrayScriptReff2.StopGoodRay();
			BgfirstReff2.StopBgAnim();
			
		}
		
		
	}
}
