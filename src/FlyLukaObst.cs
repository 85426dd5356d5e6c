/*
 * Controls a flying enemy that plays its attack once when the player comes near and its death clip
 * on request. Start caches the game manager, the object tagged MyPlayer and the Flying_Luka_new
 * child and sets clip settings; OnEnable and OnDisable reset the attack flag and stop animation so
 * a pooled instance can be reused.
 */
using UnityEngine;

public class FlyLukaObst : MonoBehaviour {
	
	private Transform myTransform;
	private GameObject gameManager;
	
	
	
	
	// This enum is used for enumarating all the character animation state
	public enum CharAnimationState
	{
		none,Walk,Death,Trondo
	}
	
	
	public CharAnimationState CharAnimationStateObj;
	
	public float LukaAnimspeed;
	public Texture LukaDeathTexture;
	
	private GameObject LukaFly;
	
	
	
	
	private PowerUpManager gameManagerPower;
	private GameObject MyPlayer;
	private GameObject FlyLukaMesh;
	public bool tectbool;
	public Texture DefaltTexture;
	public Texture FlyTexture;
	// Use this for initialization
	void Start () {
		gameManager = GameObject.Find("GameManager");
		MyPlayer = GameObject.FindGameObjectWithTag("MyPlayer");
		myTransform = transform;
		LukaFly = myTransform.FindChild("Flying_Luka_new").gameObject;
		FlyLukaMesh = LukaFly.transform.FindChild("Katchy_mesh001").gameObject;
		
		
		gameManagerPower = GameObject.Find("GameManager").GetComponent<PowerUpManager>();
		
		
		
		// Death plays at .8 speed and holds on its last frame.
		LukaFly.animation["IdleFLReNew"].speed = 1;
		LukaFly.animation["death"].wrapMode = WrapMode.ClampForever;
		LukaFly.animation["death"].speed = .8f;
		
		
		
	}
	
	// Update is called once per frame
	void Update () {
		
		if(gameManager.GetComponent<GameState>().gameStateObj == GameState.GameStateEnum.GameStart)
		{
		// Fires once per activation, only in GameStart with the player under 40 units away;
		// tectbool blocks repeats until OnEnable clears it.
		if(Vector3.Distance(MyPlayer.transform.position,transform.position) <40 && tectbool == false)
		{
		LukaFly.animation["FlyLukaAttackNew"].wrapMode = WrapMode.Once;
		LukaFly.animation["FlyLukaAttackNew"].speed = 1.0f;
		LukaFly.animation.Play("FlyLukaAttackNew");
		tectbool =true;
		}
		}
	}
	
	public void LukaDead()
	{
		LukaFly.animation.Play("death");
	}
	
	void OnEnable()
	{
		myTransform = transform;
		// Set here too so OnDisable has LukaFly even if Start never ran, since OnEnable runs
		// first.
		LukaFly = myTransform.FindChild("Flying_Luka_new").gameObject;
	tectbool =false;
	}
	
	void OnDisable()
	{
		LukaFly.animation.Stop();
	}
}
