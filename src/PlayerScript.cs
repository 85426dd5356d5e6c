/*
 * Runs the player while the shared game state is GameStart. Each Update pins z, applies the run
 * speed toward -x, tilts to the ground, picks run or idle clips, and reads taps: right half jumps,
 * left half rolls. It then shows power-up sprites and either ends the game or moves the
 * CharacterController. Other scripts change behaviour through the boolean and speed properties,
 * whose setters also switch the related sprites and the magnet. OnTriggerEnter turns contact with
 * tagged enemies and obstacles into a lost life with controls locked, or, under tornado or boost,
 * into the target's own hit or death.
 */
using UnityEngine;

public class PlayerScript : MonoBehaviour {
	
	CharacterController player;
	PackedSprite playerSpriteAnim;
	public Animation myAnim;
	Transform myTransform;
	GameState gameManagerState;
	PowerUpManager gameManagerPower;
	ScoreManager gameManagerScore;
	public bool jumpEnable;
	GameObject playerMesh;
    bool allowRoll, spritePlayed;
    GameObject kidTrailRenderer;
	
	//simple move Body
	Vector3 moveDirection = Vector3.zero;
	/// <summary>
	/// Units per second toward -x. It reaches moveDirection.x only when triggerSpeed is set, so a
	/// change waits for the next trigger.
	/// </summary>
	public float playerRunSpeed = 40;
	public float playerJumpHeight=120f;
	/// <summary>
	/// Reset to 370 on each jump; a left tap in the air raises it to 1500 for a fast drop.
	/// </summary>
	public float gravity = 370;
	/// <summary>
	/// Starts true so the first GameStart frame sets the run speed.
	/// </summary>
	bool triggerSpeed = true;	
	/// <summary>
	/// False while a hit plays out. Taps, rolls and the choice between run and idle clips all wait
	/// for it.
	/// </summary>
	bool allowControls = true;
	//simple move Body  ------
    RaycastHit hit;
    int selectJumpAnim;
    PackedSprite tornadoAnim;
    PackedSprite BoostRoolAnim;
    PackedSprite DublejumpRollAnim;
	PackedSprite jumpPuffSpriteAnim;
    Vector3 tornadoAnimTransform;
	bool activateTornado;
	bool rolling, standTornadoPlayed;
	bool activateMagnet;
	public GameObject jumpPuff;
	public GameObject magnetInHand;
	public float playerOldSpeed;
	Animation cameraAnimation;
	bool tornadoRollPlayed;
	public bool activateBoost;
	Transform diePoint;
	public ClickManagerHUD clickManagerHud;
	/// <summary>
	/// Latches the first game over so the HUD is shown only once.
	/// </summary>
	bool gameOver;
	/// <summary>
	/// Counts air jumps since the last landing; while allowDubleJump is on, at most one is allowed.
	/// </summary>
	int dubleJumpCount;
	bool allowDubleJump;
	/// <summary>
	/// True from a hit until PlayerEventScript.StopRender or a boost jump trigger clears it. While
	/// true, OnTriggerEnter ignores every tagged contact except the boost jump trigger.
	/// </summary>
	public bool hitwithObstacle;
    GameObject jumpSprite;
    /// <summary>
    /// Hits taken; at 3 the next GameStart Update ends the run.
    /// </summary>
    public int life;

	void Start()
	{
		gameOver = false;
		// Falling below this camera child ends the run, so the limit moves with the camera.
		diePoint = Camera.main.transform.FindChild("DiePoint").transform;
		jumpPuff = transform.FindChild("JumpPuf").gameObject;
		tornadoAnimTransform = transform.position;
		tornadoAnim = transform.FindChild("Tornado").GetComponent<PackedSprite>();
		BoostRoolAnim = transform.FindChild("BoostRoll").GetComponent<PackedSprite>();
		DublejumpRollAnim = transform.FindChild("KidDubleJumpRoll").GetComponent<PackedSprite>();
		playerSpriteAnim = GetComponent<PackedSprite>();
		kidTrailRenderer = transform.FindChild("RollTrailRender").gameObject;
		// The roll trail shows only while a left-half touch is held.
		kidTrailRenderer.active = false;
		playerMesh = GameObject.FindGameObjectWithTag("PlayerMeshTag");
		gameManagerState = GameObject.Find("GameManager").GetComponent<GameState>();
		gameManagerPower = GameObject.Find("GameManager").GetComponent<PowerUpManager>();
		gameManagerScore = GameObject.Find("GameManager").GetComponent<ScoreManager>();
		cameraAnimation = Camera.main.animation;
		myTransform = transform;
		myAnim = myTransform.FindChild("astroboy").animation;
		player = GetComponent<CharacterController>();
		// Must follow the lookup of myAnim above, which it configures.
		InitializeAnimations();
		// A global layer setting, also made by IgnoreCollisionScript.
		Physics.IgnoreLayerCollision(11, 13, true);
	}

	void Update()
	{
		if(gameManagerState.gameStateObj == GameState.GameStateEnum.GameStart)
		{
			// Pins z every frame so CharacterController moves never drift the player off the lane.
			transform.position = new Vector3(transform.position.x, transform.position.y, 3.063862f);
			// TriggerSpeed re-applies playerRunSpeed once; the runner moves toward -x.
			if(triggerSpeed)
			{
				// With the default 40, x drops by about 0.67 per frame at 60 fps once Move runs.
				moveDirection.x = (-1) * playerRunSpeed;
				triggerSpeed = false;
			}
			if(player.isGrounded)
			{
				// Landing gives the double jump back.
				dubleJumpCount = 0;
				// Only 5 units down, so the tilt follows the ground under the feet.
				if(Physics.Raycast(transform.position, -transform.up, out hit, 5))
				{
					if(hit.transform.tag.Equals("plat"))
					{
						Quaternion targetRot = Quaternion.LookRotation(transform.forward, hit.normal);
						// A t of 10 × smoothDeltaTime is about a sixth of the remaining turn per
						// frame at 60 fps, so slopes are eased into rather than snapped.
						myTransform.rotation = Quaternion.Slerp(myTransform.rotation, targetRot, 10 * Time.smoothDeltaTime);
					}
				}
				if(allowControls)
				{
					// The IsPlaying check keeps the idle clip from being started again every
					// frame.
					if(moveDirection.x == 0 && !myAnim.IsPlaying("IdleFootWorkRefine"))
					{
						myAnim.Play("IdleFootWorkRefine");
					}
					else if(moveDirection.x != 0 && !activateTornado)
					{
						if(activateMagnet)
						{
							myAnim.Play("RunMeg");
						}
						else
						{
							myAnim.Play("kidRunNew");
						}
					}
				}
			}
			else
			{
				// A left-half tap in the air asks for a roll and pulls the player down faster.
				if(Input.GetMouseButtonDown(0) && Input.mousePosition.x < Screen.width / 2 && allowControls)
				{
					allowRoll = true;
					gravity = 1500f;
				}
				// Gravity applies only in the air, so while grounded moveDirection.y keeps the
				// vertical speed it had on landing and goes on pressing the controller down.
				moveDirection.y -= gravity * Time.deltaTime;
			}

			// Screen.width / 2 is integer division. On a 1080-wide screen, x above 540 jumps, x
			// below 540 rolls, and exactly 540 does neither unless allowRoll is set.
			if(allowControls && Input.GetMouseButtonDown(0) && Input.mousePosition.x > Screen.width / 2)
			{
				// From the ground, or once more in the air while the double jump power is on.
				if(player.isGrounded || (allowDubleJump && dubleJumpCount < 1))
				{
					if(!player.isGrounded)
					{
						// Only air jumps increase the count, so a jump from the ground leaves the
						// one extra air jump available.
						dubleJumpCount++;
						DublejumpRollAnim.gameObject.active = true;
						DublejumpRollAnim.PlayAnim("KidDubleJumpRoll");
					}
					jumpEnable = true;
					if(!activateTornado)
					{
						// Random.Range with int bounds excludes the maximum, so this yields 0 or 1
						// and picks either jump clip evenly.
						selectJumpAnim = Random.Range(0, 2);
						if(selectJumpAnim == 0)
							myAnim.Play("jump");
						else if(selectJumpAnim == 1)
							myAnim.Play("jumpRol");
					}
					// Restores normal gravity after a fast drop so the jump rises fully.
					gravity = 370f;
					// An upward speed of 120 against gravity 370 rises for about 0.32 s and peaks
					// about 120² / (2 × 370) ≈ 19.5 units up.
					moveDirection.y = playerJumpHeight;
				}
			}
			else if((Input.GetMouseButtonDown(0) || allowRoll) && Input.mousePosition.x < Screen.width / 2 && allowControls)
			{
				// The roll swaps the 3D mesh for the sprite renderer on this object.
				rolling = true;
				playerMesh.active = false;
				gameObject.renderer.enabled = true;
				if(activateMagnet)
				{
					magnetInHand.active = false;
				}
				// spritePlayed limits the roll sprite to one start per held touch.
				if(!activateTornado && !spritePlayed)
				{
					playerSpriteAnim.PlayAnim("kidRoll");
					spritePlayed = true;
				}
				kidTrailRenderer.active = true;
			}

			// The tornado and boost sprites show while those powers are on.
			if(activateTornado && !tornadoAnim.gameObject.active)
			{
				playerMesh.active = false;
				tornadoAnim.gameObject.active = true;
				tornadoAnim.PlayAnim("Tornado");
			}
			if(activateBoost && !BoostRoolAnim.gameObject.active)
			{
				BoostRoolAnim.gameObject.active = true;
				BoostRoolAnim.PlayAnim("BoostRoll");
			}

			// The run ends once: at the third hit, or below the camera's die point.
			if(!gameOver && (life >= 3 || transform.position.y < diePoint.position.y))
			{
				gameOver = true;
				gameManagerState.gameStateObj = GameState.GameStateEnum.GameOver;
				// Hands the distance and coin totals from ScoreManager to the HUD.
				clickManagerHud.GameOverHUD(gameManagerScore.DistanceCoverd, gameManagerScore.totalCoinCollect);
			}
			else
			{
				player.Move(moveDirection * Time.deltaTime);
			}
		}
		// Letting go ends any roll, as in the tutorial.
		if(Input.GetMouseButtonUp(0))
		{
			rolling = false;
			spritePlayed = false;
			allowRoll = false;
			gameObject.renderer.enabled = false;
			if(!activateTornado)
			{
				// Under tornado the mesh stays hidden behind the tornado sprite.
				playerMesh.active = true;
			}
			kidTrailRenderer.active = false;
			if(activateMagnet && !activateTornado)
			{
				magnetInHand.active = true;
			}
		}
	}

	/// <summary>
	/// Sets wrap mode and speed on one clip of myAnim and returns its state, so callers can set
	/// more, such as the layer.
	/// </summary>
	AnimationState SetupAnimation(string clipName, WrapMode mode, float clipSpeed)
	{
		AnimationState state = myAnim[clipName];
		state.wrapMode = mode;
		state.speed = clipSpeed;
		return state;
	}

	/// <summary>
	/// Layer 1 clips (jumps, hits, get-ups) blend over the layer 0 run and idle loops. Once clips
	/// stop by themselves, while KidNewHitRoll holds its last frame until another clip replaces it.
	/// </summary>
	void InitializeAnimations()
	{
		SetupAnimation("run", WrapMode.Loop, 1.3f);
		SetupAnimation("IdleFootWorkRefine", WrapMode.Loop, 1f);
		SetupAnimation("kidRunNew", WrapMode.Loop, 1.8f);
		SetupAnimation("RunMeg", WrapMode.Loop, 1.3f);
		SetupAnimation("jump", WrapMode.Once, 0.7f).layer = 1;
		SetupAnimation("jumpRol", WrapMode.Once, 1f).layer = 1;
		SetupAnimation("Roll", WrapMode.Loop, 4.5f);
		SetupAnimation("antis", WrapMode.Once, 0.8f);
		SetupAnimation("hit", WrapMode.Once, 0.8f).layer = 1;
		SetupAnimation("KidNewHitRoll", WrapMode.ClampForever, 1f).layer = 1;
		SetupAnimation("KidHitNewBaricade1", WrapMode.Once, 0.9f).layer = 1;
		SetupAnimation("KidGetUp", WrapMode.Once, 1f).layer = 1;
		SetupAnimation("KidGetUp1", WrapMode.Once, 1f).layer = 1;
	}

	/// <summary>
	/// Turning the tornado on hides the magnet, stops all clips, hands controls back and switches
	/// layer contacts on again, so it also ends a hit in progress. Turning it off shows the mesh
	/// and hides the tornado sprite; Update shows the sprite only while the flag is set.
	/// </summary>
	public bool ActivateTornado
	{
		set
		{
			activateTornado = value;
			if(value)
			{
				magnetInHand.active = false;
                myAnim.Stop();
				allowControls=true;
				IgnoreCollisionsFalse();
			}
			if(!value)
			{
                playerMesh.active=true;
                tornadoAnim.gameObject.active = false;
			}
		}
		get
		{
			return (activateTornado);
		}
	}
	
	/// <summary>
	/// The magnet shows at once unless the player is rolling or in a tornado. In those cases the
	/// touch release in Update shows it later, but only if the tornado is off.
	/// </summary>
	public bool ActivateMagnet
	{
		set
		{
			activateMagnet = value;
			if(value)
			{
                magnetInHand.gameObject.active = true;
				if(rolling || activateTornado)
				{
					magnetInHand.gameObject.active = false;
				}
			}
			if(!value)
			{
				magnetInHand.active = false;	
			}
		}
		get
		{
			return(activateMagnet);	
		}
	}
	
	/// <summary>
	/// Turning it off hides the double-jump sprite and clears spritePlayed, so a held roll may
	/// start its sprite again.
	/// </summary>
	public bool AllowDubleJump
	{
		set
		{
			allowDubleJump = value;
			if(!allowDubleJump)
			{
                DublejumpRollAnim.gameObject.active = false;
				spritePlayed = false;
			}
		}
		get
		{
			return(allowDubleJump);	
		}
	}
	
	/// <summary>
	/// Works like AllowDubleJump, but for the boost sprite.
	/// </summary>
	public bool ActiveBoost
	{
		set
		{
			activateBoost = value;
			if(!activateBoost)
			{
                BoostRoolAnim.gameObject.active = false;
				spritePlayed = false;
			}
		}
		get
		{
			return(activateBoost);	
		}
	}
	/// <summary>
	/// Undoes IgnoreCollisions for the same six layer pairs involving layer 11.
	/// </summary>
	public void IgnoreCollisionsFalse()
	{
		Physics.IgnoreLayerCollision(11, 26, false);
        Physics.IgnoreLayerCollision(10, 11, false);
        Physics.IgnoreLayerCollision(11, 14, false);
        Physics.IgnoreLayerCollision(11, 22, false);
        Physics.IgnoreLayerCollision(11, 17, false);
		Physics.IgnoreLayerCollision(11, 27, false);
	}
	/// <summary>
	/// At most one tag branch runs per contact, and only while hitwithObstacle is false. A contact
	/// that costs a life sets that flag, so further contacts cost nothing until PlayerEventScript
	/// clears it. Target scripts are reached through fixed parent chains, so each tagged collider
	/// must sit exactly that many levels below its script.
	/// </summary>
	void OnTriggerEnter(Collider hit)
    {
        if (!hitwithObstacle)
        {
            //Collision Code
            if (hit.collider.gameObject.tag.Equals("LukaFront"))
            {
                DublejumpRollAnim.gameObject.active = false;
                if (!activateTornado && !activateBoost)
                {
                    hitwithObstacle = true;
                    life += 1;
                    // A hit during a roll swaps the sprite back for the mesh so the hit clip can
                    // be seen.
                    if (rolling)
                    {
                        playerMesh.active = true;
                        gameObject.renderer.enabled = false;
                    }
                    allowControls = false;
                    playerOldSpeed = playerRunSpeed;
                    {
                        // The walker's FrontLukaObst is two parents above the trigger collider.
                        hit.transform.parent.parent.gameObject.GetComponent<FrontLukaObst>().LukaFrontHit();
                    }

                    // On the third hit no hit clip plays; Update ends the run on the next frame.
                    if (life < 3)
                    {
                        myAnim.Play("KidNewHitRoll");
                    }
                    // Turns off the player's contacts with six layers until IgnoreCollisionsFalse
                    // runs again.
                    IgnoreCollisions();
                }
                else if (activateTornado || activateBoost)
                {
                    hit.transform.parent.parent.gameObject.GetComponent<FrontLukaObst>().LukaDead();
                }
            }
            else if (hit.collider.tag.Equals("AboveTag"))
            {
                // Landing on top kills the walker with or without powers, adds 50 to the distance
                // score and places the puff 1 unit above the trigger.
                jumpPuff.active = true;
                gameManagerScore.DistanceCoverd += 50;
                jumpPuff.transform.position = new Vector3(hit.gameObject.transform.position.x, hit.gameObject.transform.position.y + 1, hit.gameObject.transform.position.z);
                hit.transform.parent.parent.gameObject.GetComponent<FrontLukaObst>().LukaDead();
            }
            else if (hit.collider.tag.Equals("CubeObstacle"))
            {
                // While rolling, a cube obstacle has no effect.
                if (!rolling)
                {
                    if (!activateTornado && !activateBoost)
                    {
                        // Unlike the other hits, this branch leaves the layer contacts on.
                        hitwithObstacle = true;
                        life += 1;
                        allowControls = false;
                        playerOldSpeed = playerRunSpeed;
                        if (life < 3)
                        {
                            myAnim.Play("KidHitNewBaricade1");
                        }
                    }
                    else if (activateTornado || activateBoost)
                    {
                        cameraAnimation.Play("CamShake");
                        hit.gameObject.GetComponent<BarrigadeScript>().BarrigadeHit();
                    }
                }
            }
            else if (hit.collider.gameObject.tag.Equals("BackLukabackTrigr"))
            {
                // Follows the same rules as LukaFront, but the back walker's LuckBack is one
                // parent up.
                DublejumpRollAnim.gameObject.active = false;
                if (!activateTornado && !activateBoost)
                {
                    hitwithObstacle = true;
                    life += 1;
                    if (rolling)
                    {
                        playerMesh.active = true;
                        gameObject.renderer.enabled = false;
                    }
                    allowControls = false;
                    playerOldSpeed = playerRunSpeed;
                    {
                        hit.transform.parent.gameObject.GetComponent<LuckBack>().LukaBackHit();
                    }

                    if (life < 3)
                    {
                        myAnim.Play("KidNewHitRoll");
                    }
                    IgnoreCollisions();
                }
                else if (activateTornado || activateBoost)
                {
                    hit.transform.parent.gameObject.GetComponent<LuckBack>().LukaDead();
                }
            }
            else if (hit.collider.tag.Equals("BackLukaAbove"))
            {
                // A stomp on a back walker, scored like AboveTag.
                jumpPuff.active = true;
                gameManagerScore.DistanceCoverd += 50;
                jumpPuff.transform.position = new Vector3(hit.gameObject.transform.position.x, hit.gameObject.transform.position.y + 1, hit.gameObject.transform.position.z);
                hit.transform.parent.gameObject.GetComponent<LuckBack>().LukaDead();
            }
            else if (hit.collider.tag.Equals("obstacle"))
            {
                DublejumpRollAnim.gameObject.active = false;
                if (!activateTornado && !activateBoost)
                {
                    hitwithObstacle = true;
                    life += 1;
                    if (rolling)
                    {
                        playerMesh.active = true;
                        gameObject.renderer.enabled = false;
                    }
                    allowControls = false;
                    playerOldSpeed = playerRunSpeed;
                    if (life < 3)
                    {
                        myAnim.Play("KidNewHitRoll");
                    }
                    IgnoreCollisions();
                }
                // A plain if, not else-if: with tornado or boost on, the first block is skipped
                // and only the stone breaks.
                if (activateTornado || activateBoost)
                {
                    cameraAnimation.Play("CamShake");
                    hit.gameObject.GetComponent<ObstacleStoneScript>().StoneHit();
                }
            }
            else if (hit.collider.tag.Equals("BarrigadeSmall"))
            {
				// The camera shake and the barricade break happen whether or not a life is lost.
				DublejumpRollAnim.gameObject.active = false;
				if(rolling)
				{
					playerMesh.active = true;
					gameObject.renderer.enabled = false;
				}
                if (!activateTornado && !activateBoost)
                {
                    hitwithObstacle = true;
                    life += 1;
                    if (life < 3)
                    {
                        myAnim.Play("KidNewHitRoll");
                    }
                    IgnoreCollisions();
                    playerOldSpeed = playerRunSpeed;
                    allowControls = false;
                }
                cameraAnimation.Play("CamShake");
                hit.gameObject.GetComponent<BarrigadeSmallScript>().BarrigadeSmallHit();
			}
			else if (hit.collider.tag.Equals("LukaFly"))
			{
				// While rolling, a LukaFly contact does nothing.
				if(!rolling)
				{
	                if (!activateTornado && !activateBoost)
	                {
	                    hitwithObstacle = true;
	                    life += 1;
	                    allowControls = false;
	                    playerOldSpeed = playerRunSpeed;
	                    if (life < 3)
	                    {
	                        myAnim.Play("KidNewHitRoll");
	                    }
	                }
	                else if (activateTornado || activateBoost)
	                {
	                    cameraAnimation.Play("CamShake");
	                    // FlyLukaObst sits three parents above this collider, and four above a
	                    // FlyLukaAbove collider.
	                    hit.collider.gameObject.transform.parent.parent.parent.
						gameObject.GetComponent<FlyLukaObst>().LukaDead();
	                }
				}
            }
			else if (hit.collider.tag.Equals("FlyLukaAbove"))
			{		
				hit.collider.gameObject.transform.parent.parent.parent.parent.
						gameObject.GetComponent<FlyLukaObst>().LukaDead();
			}
		}
		// This check sits outside the hitwithObstacle guard, so a boost jump trigger always
		// launches the player and clears the hit flag. It uses the normal jump height but leaves
		// gravity as it was.
		if (activateBoost && hit.collider.tag.Equals("BoostJumpTrigger")) {
			hitwithObstacle = false;		
				
			selectJumpAnim = Random.Range(0,2);
		    if (selectJumpAnim == 0)
            {
                myAnim.Play("jump");
            }
            else if (selectJumpAnim == 1)
            {
                myAnim.Play("jumpRol");
            }
            moveDirection.y = playerJumpHeight;
		}
	 }

    /// <summary>
    /// Pairs with IgnoreCollisionsFalse over the same six pairs. It is called on hits and undone by
    /// PlayerEventScript.ResumeSpeed, PlayerEventScript.Start and ActivateTornado(true).
    /// </summary>
    public void IgnoreCollisions()
    {
        Physics.IgnoreLayerCollision(11, 26, true);
        Physics.IgnoreLayerCollision(10, 11, true);
        Physics.IgnoreLayerCollision(11, 14, true);
        Physics.IgnoreLayerCollision(11, 22, true);
        Physics.IgnoreLayerCollision(11, 17, true);
		Physics.IgnoreLayerCollision(11, 27, true);
    }
	
	/// <summary>
	/// Setting it does not touch triggerSpeed, so the value holds until TriggerSpeed is set again.
	/// </summary>
	public float PlayerMoveDirectionX
	{
		set
		{
			moveDirection.x = value;
		}
		get
		{
			return moveDirection.x;
		}
	}
	/// <summary>
	/// Set-only; true makes the next GameStart Update reset x to -playerRunSpeed.
	/// </summary>
	public bool TriggerSpeed
	{
		set
		{
			triggerSpeed = value;
		}
	}

    public float PlayerRunSpeed
    {
        set
        {
            playerRunSpeed = value;
        }
        get
        {
            return playerRunSpeed;
        }
    }
	public float PlayerOldSpeed
    {
        set
        {
            playerOldSpeed = value;
        }
        get
        {
            return playerOldSpeed;
        }
    }
	public bool AllowControls
	{
		set
		{
			allowControls = value;
		}
		get
		{
			return allowControls;	
		}
	}
	
	/// <summary>
	/// Reflects the controller's most recent Move, so it describes the previous frame.
	/// </summary>
	public bool IsGrounded
	{
		get
		{
			return player.isGrounded;	
		}
	}
}
