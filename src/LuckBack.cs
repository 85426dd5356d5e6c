/*
 * Moves a walker toward -x with a CharacterController while the game state is GameStart. Every
 * frame it also tilts the walker to match any "plat" surface within 50 units below. Start caches
 * the walker's Animation and its "BackLukaAbove" child, puts the hit and death clips on layer 1,
 * and makes death hold its last frame. PlayerScript calls LukaBackHit when the player runs into
 * the walker and LukaDead when the player defeats it.
 */
using UnityEngine;

public class LuckBack : MonoBehaviour {

	Transform myTransform;
    CharacterController player;
    Animation lukaAnimation;
    GameObject gameManager;
	PowerUpManager gameManagerPower;
    RaycastHit hit;
	GameObject BackCollider;
	
	float speed = 10.0f;
    float gravity = 50.0f;
	
    Vector3 moveDirection = Vector3.zero;
	
	// Use this for initialization
	void Start () {
		BackCollider = transform.FindChild("BackLukaAbove").gameObject;
        lukaAnimation = gameObject.animation;
        gameManager = GameObject.Find("GameManager");
        myTransform = transform;
        player = GetComponent<CharacterController>();
		gameManagerPower = GameObject.Find("GameManager").GetComponent<PowerUpManager>();
        lukaAnimation["LukaBackHitLB"].speed = 0.8f;
        lukaAnimation["LukaBackHitLB"].layer = 1;
        lukaAnimation["death"].layer = 1;
        lukaAnimation["death"].wrapMode = WrapMode.ClampForever;
        lukaAnimation["LukaBackHitLB"].wrapMode = WrapMode.Once;
	}
	
	// Update is called once per frame
	void Update () {
        
        // This raycast runs outside GameStart too, so the tilt keeps easing while the game is
        // paused or over.
        if (Physics.Raycast(transform.position, -transform.up, out hit, 50))
        {
            if (hit.collider.tag == "plat")
            {
                // LookRotation keeps the forward axis and uses the ground normal as up. The z
                // component is negated before the slerp, and a t of 10 × deltaTime (about 0.17 at
                // 60 fps) covers that share of the remaining turn each frame.
                Quaternion rotationZ = Quaternion.LookRotation(transform.forward, hit.normal);
                myTransform.rotation = Quaternion.Slerp(myTransform.rotation,
                                           new Quaternion(rotationZ.x, rotationZ.y, -rotationZ.z, rotationZ.w),
                                                   10 * Time.deltaTime);
            }
        }

        if (gameManager.GetComponent<GameState>().gameStateObj == GameState.GameStateEnum.GameStart)
        {
            // 10 units per second toward -x.
            moveDirection.x = (-1) * speed;
            if (player.isGrounded)
            {
                // Vertical speed starts again from zero on the ground, so a ledge is not left
                // at the speed of the whole walk.
                moveDirection.y = 0;
                if (moveDirection.x != 0)
                {
                    lukaAnimation.CrossFade("walk");
                }
            }
            // Gravity is applied even after y was zeroed on the ground, so Move always presses
            // slightly down, and that keeps isGrounded true on the next frame.
            moveDirection.y -= gravity * Time.deltaTime;
            transform.position = new Vector3(transform.position.x, transform.position.y, 3.188713f);
            player.Move(moveDirection * Time.deltaTime);
        }
	}
    public void LukaDead()
    {
        lukaAnimation.Play("death");
    }
	
	public void LukaBackHit()
    {
        lukaAnimation.Play("LukaBackHitLB");
		// Deactivating the child Start found takes its colliders out of the scene's physics.
		BackCollider.active = false;
    }
}
