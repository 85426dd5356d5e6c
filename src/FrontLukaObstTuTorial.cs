/*
 * Moves a walking character with a CharacterController once two things are true: the GameManager's
 * GameState reads GameStart, and the object has become visible to a camera. Each frame it then
 * sets a constant speed along +x, adds gravity to the vertical speed, pins z and moves. Start
 * caches the child's Animation and puts the hit and death clips on layer 1. LukaDead plays the
 * death clip when called from outside.
 */
using UnityEngine;

public class FrontLukaObstTuTorial : MonoBehaviour {
	
	Transform myTransform;
    CharacterController player;
    Animation lukaAnimation;
    GameObject gameManager;
	PowerUpManager gameManagerPower;
    RaycastHit hit;
	
	float speed = 10.0f;
    float gravity = 50.0f;
	
    Vector3 moveDirection = Vector3.zero;
    /// <summary>
    /// Set by OnBecameVisible and never cleared here, so walking begins the first time a camera
    /// renders the object and goes on afterwards.
    /// </summary>
    bool Isready;
	// Use this for initialization
	void Start () {
        lukaAnimation = transform.FindChild("Luka_anim").animation;
        gameManager = GameObject.Find("GameManager");
        myTransform = transform;
        player = GetComponent<CharacterController>();
		gameManagerPower = GameObject.Find("GameManager").GetComponent<PowerUpManager>();
        lukaAnimation["LukaHit"].speed = 0.8f;
        // Layer 1 lets the hit and death clips play over the walk loop on the default layer 0.
        lukaAnimation["LukaHit"].layer = 1;
        lukaAnimation["death"].layer = 1;
        lukaAnimation["LukaHit"].wrapMode = WrapMode.Once;
	}
	
	// Update is called once per frame
	void Update () {

        if (gameManager.GetComponent<GameState>().gameStateObj == GameState.GameStateEnum.GameStart && Isready)
        {
            // Speed is set again every frame to 10 units per second along +x, so any other change
            // to moveDirection.x lasts at most one frame.
            moveDirection.x = 1 * speed;
            if (player.isGrounded)
            {
                if (moveDirection.x != 0)
                {
                    lukaAnimation.CrossFade("walk");
                }
            }
            moveDirection.y -= gravity * Time.deltaTime;
            // Pins z at 3.188713 before each move so the walker stays on its lane.
            transform.position = new Vector3(transform.position.x, transform.position.y, 3.188713f);
            // Move takes a displacement, hence the scaling by Time.deltaTime: at 60 fps x advances
            // about 0.167 per frame.
            player.Move(moveDirection * Time.deltaTime);
        }
	}
    public void LukaDead()
    {
        lukaAnimation.Play("death");
    }
    void OnBecameVisible()
    {
        Isready = true;
    }
}
