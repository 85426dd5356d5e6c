/*
 * Moves a ground enemy rightward at 10 units per second during play, tilting it to platform
 * slopes, and plays hit and death clips on request. The raycast tilt runs every frame, while
 * walking, gravity and CharacterController movement only run in GameStart.
 */
using UnityEngine;

public class FrontLukaObst : MonoBehaviour {
	
	private Transform myTransform;
	private CharacterController player;
	private Animation lukaAnimation;
	
	private GameObject gameManager;
	
	private PowerUpManager gameManagerPower;
	private RaycastHit hit;
	
	private GameObject frontCollider;
	
	private float speed = 10.0f;
	
	private float gravity = 50.0f;
	private Vector3 moveDirection = Vector3.zero;
	
	// Use this for initialization
	void Start () {
		
		
		
		
		frontCollider = transform.FindChild("Luka_anim").transform.FindChild("Cube").gameObject;
		lukaAnimation = transform.FindChild("Luka_anim").animation;
		
		gameManager = GameObject.Find("GameManager");
		myTransform = transform;
		player = GetComponent<CharacterController>();
		
		gameManagerPower = GameObject.Find("GameManager").GetComponent<PowerUpManager>();
		
		
		
		lukaAnimation["LukaHit"].speed = 0.8f;
		
		
		// Layer 1 puts hit and death above the walk cross-fade on layer 0, so they override it
		// while playing.
		lukaAnimation["LukaHit"].layer = 1;
		lukaAnimation["death"].layer = 1;
		
		
		
		lukaAnimation["LukaHit"].wrapMode = WrapMode.Once;
		
		
	
	}
	
	// Update is called once per frame
	void Update () {
		
		if(Physics.Raycast(transform.position, -transform.up, out hit, 50.0f))
		{
		if (hit.collider.tag == "plat")
		{
			// Only colliders tagged plat tilt the enemy, easing toward the ground normal by 10
			// times the frame time.
			Quaternion hitRotaion = Quaternion.LookRotation(transform.forward,
				hit.normal);
			 
			myTransform.rotation = Quaternion.Slerp(myTransform.rotation, new Quaternion(hitRotaion.x, hitRotaion.y, -hitRotaion.z, hitRotaion.w), 10.0f * Time.deltaTime); 
		}
		}
		
		if(gameManager.GetComponent<GameState>().gameStateObj == GameState.GameStateEnum.GameStart)
		{
		moveDirection.x = 1 * speed;
		
		
		
		if (player.isGrounded  && moveDirection.x!=0)
		{
			lukaAnimation.CrossFade("walk");
		}
			
		// Downward speed grows by 50 per second, so after half a second moveDirection.y is -25.
		moveDirection.y -= gravity * Time.deltaTime;
		
		transform.position = new Vector3(transform.position.x,transform.position.y,3.188713f);
		player.Move(moveDirection * Time.deltaTime);
		}
		
	}
	
	public void LukaDead()
	{
		lukaAnimation.Play("death");
	}
	
	
	
	public void LukaFrontHit()
	{
		lukaAnimation.Play("LukaHit");
		// Turning off the front collider keeps another front hit from registering.
		frontCollider.active= false;
	}
}
