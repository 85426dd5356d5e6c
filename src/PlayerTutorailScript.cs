/*
 * Runs the player in the tutorial level. Each frame Update moves a CharacterController along
 * negative x at playerRunSpeed, applies gravity while airborne, and turns taps into jumps (right
 * half of the screen) or rolls (left half). Trigger zones handled in OnTriggerEnter freeze time
 * with Time.timeScale = 0, show a hint and unlock the matching gesture through rightHandBool or
 * leftHandBool. The tap that performs that gesture sets resumeTime, and Update restores normal
 * time at the end of the frame. Start must run first: it caches the children, GameState and
 * Animation used later and sets the state to GameStart, the only state in which movement and
 * gravity apply.
 */
using UnityEngine;

public class PlayerTutorailScript : MonoBehaviour {

	CharacterController player;
	Vector3 moveDirection=Vector3.zero;
	PackedSprite playerSpriteAnim;
	public Animation myAnim;
	public float playerRunSpeed=40f;
	public float playerJumpHeight=120f;
	public float gravity=370.0f;
	Transform myTransform;
	/// <summary>
	/// While true, the next GameStart frame writes the negated playerRunSpeed into moveDirection.x
	/// and clears the flag. Setting it through TriggerSpeed is how a new speed takes effect.
	/// </summary>
	bool triggerSpeed=true;
	bool allowControls=true;
	GameState gameManagerState;
	PowerUpManager gameManagerPower;
	ScoreManager gameManagerScore;
	public bool jumpEnable;
	GameObject playerMesh;
	bool allowRoll;
	bool spritePlayed;
	GameObject kidTrailRenderer;
	RaycastHit hit;
	int selectJumpAnim;
	PackedSprite tornadoAnim;
	Vector3 tornadoAnimTransform;
	bool activateTornado;
	bool rolling;
	bool standTornadoPlayed;
	bool activateMagnet;
	GameObject jumpPuff;
	public GameObject magnetInHand;
    public float playerOldSpeed = 0f;
	#region Serialize Variables

	public GameObject leftSideTutorialScreen;
	public GameObject rightSideTutorialScreen;
	public GameObject arrow;
	public GameObject flyingLukaTxtScreen;
	#endregion
	#region Variables
	Animation cameraAnimation;
	bool tornadoRollPlayed;
	public bool activateBoost;
	bool jumped;
	#endregion

	/// <summary>
	/// Gates the right-half jump tap. Jump zones set it and a JumpDisable zone clears it.
	/// </summary>
	bool rightHandBool;
	/// <summary>
	/// Gates the left-half roll tap. Once a roll zone sets it, nothing in this class clears it.
	/// </summary>
	bool leftHandBool;
	bool resumeTime;
	/// <summary>
	/// Set by the arrow and flying text zones and cleared again when the mouse button is released.
	/// </summary>
	bool holdPause;

	#region Start

    void Start() {
		jumpPuff = transform.FindChild("JumpPuf").gameObject;

		tornadoAnimTransform = transform.position;
		tornadoAnim = transform.FindChild ("Tornado").GetComponent<PackedSprite>();

		playerSpriteAnim = GetComponent<PackedSprite>();
		kidTrailRenderer = transform.FindChild("RollTrailRender").gameObject;
		kidTrailRenderer.active=false;
		
		playerMesh = GameObject.FindGameObjectWithTag ("PlayerMeshTag");
		gameManagerState = GameObject.Find ("GameManager").GetComponent<GameState> ();
		cameraAnimation = Camera.main.animation;

		myTransform = transform;
		myAnim = myTransform.FindChild ("astroboy").animation;

        player = GetComponent<CharacterController>();
		
		InitializeAnimations ();

	    // This is a global physics setting: layers 11 and 13 stop colliding for the whole scene,
	    // not only for this player.
	    Physics.IgnoreLayerCollision(11,13, true);
		gameManagerState.gameStateObj = GameState.GameStateEnum.GameStart;
    }

	#endregion

	#region Update

    void Update() {

		if( gameManagerState.gameStateObj == GameState.GameStateEnum.GameStart ){


            // Pins z every frame so the controller only moves in the x-y plane.
            transform.position = new Vector3(transform.position.x, transform.position.y, 3.063862f);
            if (triggerSpeed) {
                // Negative x is forward. With the default of 40, the player covers 40 units per
                // second.
                moveDirection.x = (-1) * playerRunSpeed;
                triggerSpeed = false;
            }
			if (player.isGrounded) {
				// Landing clears jumped, so only one jump is accepted per airborne phase.
				jumped = false;
				// Casts 5 units straight down. On a "plat" surface, the up axis is eased toward
				// the surface normal, about 10*smoothDeltaTime of the way each frame, so slopes
				// tilt the player gradually.
				if (Physics.Raycast (transform.position, -transform.up, out hit, 5)) {
					if(hit.transform.tag.Equals("plat")){
						Quaternion targetRot = Quaternion.LookRotation(transform.forward, hit.normal);
						myTransform.rotation = Quaternion.Slerp(myTransform.rotation, targetRot,10*Time.smoothDeltaTime);
					}
				}
				if (allowControls){
					if(moveDirection.x==0 && !myAnim.IsPlaying("IdleFootWorkRefine")) {
						myAnim.Play("IdleFootWorkRefine");
					}
					else if(moveDirection.x!=0 && !activateTornado){
							if(activateMagnet){
								myAnim.Play("RunMeg");
							}else if(!activateMagnet){
								myAnim.Play("kidRunNew");
							}
					
					}

				}
			}
			if (!player.isGrounded) {
				// An airborne left-half tap arms the roll and raises gravity from 370 to 1500, so
				// the player drops about four times faster. The next jump puts it back to 370.
				if(Input.GetMouseButtonDown(0))
				{
					if(Input.mousePosition.x<Screen.width/2)
					{
						allowRoll=true;
						gravity=1500f;
					}
				}
				// Gravity builds up in the vertical velocity only while airborne.
				moveDirection.y -= gravity * Time.deltaTime;
			}

		}
		// Releasing the button ends any roll. The roll sprite renderer is hidden and the 3D mesh
		// returns unless the tornado is active. The hand magnet reappears only when the magnet is
		// on without the tornado.
		if( Input.GetMouseButtonUp(0) )
		{
			rolling=false;
			tornadoRollPlayed=false;
			spritePlayed=false;
			holdPause=false;
			standTornadoPlayed=false;
			allowRoll=false;
			gameObject.renderer.enabled=false;
			if(!activateTornado)
			{
				playerMesh.active=true;
			}

			kidTrailRenderer.active=false;
			if(activateMagnet && !activateTornado){
				magnetInHand.active=true;
			}	
		}

		// Time.timeScale is 0 while a hint is showing, but Update still runs, so this tap is what
		// unfreezes the game through resumeTime below.
		if (Input.GetMouseButtonDown(0) && Input.mousePosition.x > Screen.width / 2 && !jumped)
        {
				// Taps before any jump zone has set rightHandBool do nothing here.
				if (rightHandBool){
					// holdPause is set by the arrow and flying text zones; while it is set, the tap
					// does not resume time here.
					if(!holdPause){
						resumeTime=true;
					}
					jumped=true;
					jumpEnable=true;
					rightSideTutorialScreen.SetActive(false);
					arrow.SetActive(false);
					flyingLukaTxtScreen.SetActive(false);
					if(!activateTornado)
					{
						// The int overload of Random.Range excludes its top, so this picks 0 or 1
						// with equal chance.
						selectJumpAnim=Random.Range(0,2);
						if(selectJumpAnim==0)
							myAnim.Play("jump");
						else if(selectJumpAnim==1)
							myAnim.Play("jumpRol");
					}
					gravity=370f;
					// Worked numbers: with 120 upward and gravity 370, the apex comes after about
					// 0.32 s, at about 19.5 units up.
					moveDirection.y = playerJumpHeight;
				}
        }
			else{
				// This branch runs for any press that is not an unjumped right-half tap. It also
				// runs every frame while allowRoll is set, so an armed roll keeps applying while
				// the pointer stays on the left half.
				if(Input.GetMouseButtonDown(0) || allowRoll)
				{
					if(Input.mousePosition.x<Screen.width/2 && leftHandBool)
					{
						leftSideTutorialScreen.SetActive(false);
						flyingLukaTxtScreen.SetActive(false);
						rolling=true;
						if(!holdPause){
							resumeTime=true;
						}
						playerMesh.active=false;
						gameObject.renderer.enabled=true;
						if(activateMagnet){
							magnetInHand.active=false;
						}
						if(!activateTornado && !spritePlayed)
						{
							// spritePlayed limits the roll sprite to one start per press; mouse
							// release clears it.
							playerSpriteAnim.PlayAnim("kidRoll");
							spritePlayed=true;
						}
						kidTrailRenderer.active=true;
					}
				}
			}
		
		// deltaTime for this frame was already fixed while time was 0, so the player starts moving
		// again only on the next frame.
		if (resumeTime) {
			Time.timeScale=1;
			resumeTime=false;
		}
		// Move uses scaled deltaTime, so a paused frame moves nothing.
		player.Move (moveDirection * Time.deltaTime);

    }

	#endregion

	#region InitializeAnimations
	
	/// <summary>
	/// Every clip named here must exist on the Animation; for a missing name the indexer returns
	/// null and the first setter throws. Layer 1 clips (jumps, hits, get-ups) play above the layer
	/// 0 run and idle loops, so a jump overrides the run without stopping it.
	/// </summary>
	void InitializeAnimations ()
	{
			myAnim["run"].wrapMode = WrapMode.Loop;
			myAnim["run"].speed = 1.3f;
			
			myAnim["IdleFootWorkRefine"].wrapMode = WrapMode.Loop;
			myAnim["IdleFootWorkRefine"].speed = 1.0f;
			
			myAnim["kidRunNew"].wrapMode = WrapMode.Loop;
			myAnim["kidRunNew"].speed = 1.8f;
			
			myAnim["RunMeg"].wrapMode = WrapMode.Loop;
			myAnim["RunMeg"].speed = 1.3f;

			myAnim["jump"].wrapMode = WrapMode.Once;
			myAnim["jump"].speed = .7f;
			myAnim["jump"].layer=1;
			
			myAnim["jumpRol"].wrapMode = WrapMode.Once;
			myAnim["jumpRol"].speed = 1f;
			myAnim["jumpRol"].layer=1;
			
			myAnim["Roll"].wrapMode = WrapMode.Loop;
			myAnim["Roll"].speed = 4.5f;
			
			myAnim["antis"].wrapMode = WrapMode.Once;
			myAnim["antis"].speed = .8f;
			
			myAnim["hit"].wrapMode = WrapMode.Once;
			myAnim["hit"].speed = .8f;
			myAnim["hit"].layer=1;
			
			myAnim["KidNewHitRoll"].wrapMode = WrapMode.ClampForever;
			myAnim["KidNewHitRoll"].speed = 1f;
			myAnim["KidNewHitRoll"].layer=1;
			
			myAnim["KidHitNewBaricade1"].wrapMode = WrapMode.Once;
			myAnim["KidHitNewBaricade1"].speed = .9f;
			myAnim["KidHitNewBaricade1"].layer=1;
			
			myAnim["KidGetUp"].wrapMode = WrapMode.Once;
			myAnim["KidGetUp"].speed = 1f;
			myAnim["KidGetUp"].layer=1;
			
			myAnim["KidGetUp1"].wrapMode = WrapMode.Once;
			myAnim["KidGetUp1"].speed = 1f;
			myAnim["KidGetUp1"].layer=1;

	}
	
	#endregion

	#region OntriggerEnter

	/// <summary>
	/// The first matching tag wins. Tags that pause set Time.timeScale to 0 and rely on a later tap
	/// in Update to restore it.
	/// </summary>
	void OnTriggerEnter(Collider other){
		if (other.collider.tag.Equals ("FlyLukaTriger")) {
			Time.timeScale=0;
			rightSideTutorialScreen.SetActive(true);
			Invoke("RightFingerEnabled",0f);
			rightHandBool=true;
		}
		else if (other.collider.tag.Equals ("BericadeTut")) {
			Time.timeScale=0;
			leftHandBool=true;
			leftSideTutorialScreen.SetActive(true);
			Invoke("LeftFingerEnabled",0f);
		}
		else if (other.collider.tag.Equals ("FrontLukaTut")) {
			// holdPause here keeps the next tap from clearing the pause through resumeTime.
			holdPause=true;
			Time.timeScale=0;
			arrow.SetActive(true);
			rightHandBool=true;
		}
		else if (other.collider.tag.Equals ("AboveTag")) {
			// Climbs two parents from the touched collider to reach FrontLukaObstTuTorial, so
			// AboveTag colliders must sit exactly two levels below that component.
			other.collider.gameObject.transform.parent.parent.gameObject.GetComponent<FrontLukaObstTuTorial>().LukaDead();
		}
		else if (other.collider.tag.Equals ("FlylukaTut")) {
			rightHandBool=true;
			holdPause=true;
			flyingLukaTxtScreen.SetActive(true);
			Time.timeScale=0;
		}
		else if (other.collider.tag.Equals ("BarrigadeSmall")) {
			myAnim.Play("KidNewHitRoll");
		}
		else if (other.collider.tag.Equals ("MainScene")) {
			// Entering this zone leaves the tutorial by loading the scene named "test".
			Application.LoadLevel("test");
		}
		else if (other.collider.tag.Equals ("JumpDisable")) {
			rightHandBool=false;
		}
		else if (other.collider.tag.Equals ("JumpEnable")) {
			rightHandBool=true;
		}



	}

	#endregion
	#region Properties

	public float PlayerMoveDirectionX {
						get {return moveDirection.x;}
						set {moveDirection.x=value;}
				}
		
		/// <summary>
		/// Write-only. Setting true makes the next GameStart Update reapply playerRunSpeed to
		/// moveDirection.x.
		/// </summary>
		public bool TriggerSpeed {
			set {triggerSpeed=value;}
		}
		
		public float PlayerRunSpeed {
						get {return playerRunSpeed;}
						set {playerRunSpeed=value;}
				}
		
		public float PlayerOldSpeed {
			get {return playerOldSpeed;}
			set {playerOldSpeed=value;}
		}
		
		public bool AllowControls {
						get {return allowControls;}
						set {allowControls=value;}
				}
		
		/// <summary>
		/// Reflects the controller's state after its most recent Move call.
		/// </summary>
		public bool IsGrounded {
						get {return player.isGrounded;}
				}
		#endregion


	#region Tut


	/// <summary>
	/// Finds the child by its exact name. If that child is renamed, FindChild returns null and the
	/// activation throws.
	/// </summary>
	void LeftFingerEnabled(){
		Debug.Log("jhasgdjhsdjhdgsss"+leftSideTutorialScreen.gameObject.transform.FindChild("Sprite (finger_01)").gameObject);
		leftSideTutorialScreen.gameObject.transform.FindChild("Sprite (finger_01)").gameObject.SetActive(true);
	}

	void RightFingerEnabled(){
		Debug.Log("Right jhfjh "+rightSideTutorialScreen.transform.FindChild("Sprite (finger_01)").gameObject);
		rightSideTutorialScreen.transform.FindChild("Sprite (finger_01)").gameObject.SetActive(true);
	}


	#endregion
}
