/*
 * Manages collected power-ups and the player's step-by-step speed-up during a run. Start sizes
 * each power's duration from the counts in StoreManagement. It then starts two self-restarting
 * coroutines: one sets generatePower after a random delay, and the other raises the player's speed
 * every SpeedDivider seconds. SetPowerUp puts a collected power in one of two slots. Each slot has
 * a once-a-second tick that drains a HUD progress value from 1 toward 0, and a named reset
 * coroutine that undoes the effect and empties the slot when the power's duration ends. Both slots
 * act on the same player, so a reset only undoes an effect when the other slot does not hold the
 * same power.
 */
using UnityEngine;
using System.Collections;

public class PowerUpManager : MonoBehaviour {

	[SerializeField]
	public PowerState CurrntPower;
	[SerializeField]
	public PowerState CurrentPower2;
	[SerializeField]
	public int UpdatedVal;
	[SerializeField]
	public int UpdatedValPower;
	[SerializeField]
	public float TerrainGap;
	[SerializeField]
	public ClickManagerHUD clickmanager;
	[SerializeField]
	public float PowerTimeCoindubler = 7;
	[SerializeField]
	public float PowerTimeMultiPlyer = 7;
	[SerializeField]
	public float PowerTimeMagnet = 7;
	[SerializeField]
	public float PowerTimeSheild = 7;
	[SerializeField]
	public float PowerTimeBoost = 7;
	[SerializeField]
	public float PowerTimeDubleJump = 7;

	[SerializeField]
	public Texture[] CoinTexture = new Texture[3];

	public int PowerTime =20;
	[SerializeField]
	private float tim = 1;
	[SerializeField]
	private float _secondTim = 1;
	public int CoinPowerCount;
	public int DisPowerCount;
	public int MagPowerCount;
	public int ShildPowerCount;
	public int jumboPowerCount;
	public int powerValPrev;
	/// <summary>
	/// Seconds between speed steps, chosen at Start and then by ManageRange.
	/// </summary>
	public int SpeedDivider;
	public bool PlayMagAnimBool;
	public float speedtest=2.1f;
	StoreManagement storeInformation;
	GameState gameManager;
	bool scoreMultiplierRunning;
	public UILabel scoreMultiplierLabel;
	public float JumpDec;
	float largestPowerTime;
	PlayerScript playerScript;
	CoinRot coinRotScript;
	public bool generatePower;
	public float TestValForPowerUp=7f;
	public float MinPowerRane=6f;
	public float MaxPowerRange=15f;
	PlayerTextureChanger PlyerTextChangerScript;
	GameObject PlyerMesh;
	public Texture boostTexture;
	public int PowerTimeJumbo=15;
	/// <summary>
	/// Counts speed steps, starting at 2.1 and rising by 0.1 per step. ManageRange reads it to
	/// lengthen the wait as the run speeds up.
	/// </summary>
	public float ForPlayerSpeed=2.1f;
	public int forSpeed=1;
	public bool jumboActivated;
	public Texture DubleJumpTexture;
	bool speedRes=true;
	/// <summary>
	/// Seconds of power time per purchased count.
	/// </summary>
	float Startmultiplyer;
	public GameObject FirstGlowProgressbarIcon;
	public GameObject SecondGlowProgressbarIcon;
	
	#region Start

    void Start()
    {
		// Must be set before SetPowers, which multiplies by it.
		Startmultiplyer=3.5f;

		PlyerMesh = GameObject.FindGameObjectWithTag ("PlayerMeshTag");
		PlyerTextChangerScript=PlyerMesh.GetComponent<PlayerTextureChanger>();
		playerScript = GameObject.FindGameObjectWithTag ("MyPlayer").GetComponent<PlayerScript> ();
		coinRotScript = GameObject.FindGameObjectWithTag ("MyPlayer").transform.FindChild ("CoinCollector").GetComponent<CoinRot> ();
		// Time.timeScale persists across scene loads, so this starts the run unpaused.
		Time.timeScale = 1;
		gameManager = GameObject.Find ("GameManager").GetComponent<GameState> ();

		CurrntPower = PowerState.none;
		UpdatedVal = 1;
		UpdatedValPower = Random.Range(0,4);
		// Integer Random.Range excludes the top, so the first speed step comes after 8 or 9
		// seconds.
		SpeedDivider = Random.Range (8, 10);

		storeInformation = GameObject.Find("WelderexManagement").GetComponent<StoreManagement>();
		SetPowers ();
		StartCoroutine ("ManagePowerRoutine",TestValForPowerUp);
		StartCoroutine ("SpeedBoost");
    }

	/// <summary>
	/// Each duration in seconds is the store count times 3.5, so two magnets give 7 s. Jumbo uses
	/// the raw count unscaled. A count of 0 gives a 0 s duration.
	/// </summary>
	public void SetPowers()
	{
		PowerTimeCoindubler = storeInformation.CoinDoublerCount * Startmultiplyer;
		PowerTimeMagnet = storeInformation.MagnetCount * Startmultiplyer;
		PowerTimeMultiPlyer = storeInformation.DoubleMultiplierCount * Startmultiplyer;
		PowerTimeSheild = storeInformation.TornadoPowerCount * Startmultiplyer;
		PowerTimeBoost = storeInformation.PowerBoostCount * Startmultiplyer;
		PowerTimeJumbo= storeInformation.PowerJumboCount;
		PowerTimeDubleJump = storeInformation.DoubleJumpCount * Startmultiplyer;
		ManagePowerAppearTime ();
	}

	/// <summary>
	/// Keeps the longest duration, leaving double jump out, and shifts both spawn-delay bounds up
	/// by it. Example: the defaults 6 and 15, with a longest duration of 7, become 13 and 22. The
	/// bounds change in place, so every call adds the longest again.
	/// </summary>
	void ManagePowerAppearTime()
	{
		if (largestPowerTime < PowerTimeCoindubler) {
			largestPowerTime = PowerTimeCoindubler;
		}
		if (largestPowerTime < PowerTimeMagnet) {
			largestPowerTime = PowerTimeMagnet;
		}
		if (largestPowerTime < PowerTimeMultiPlyer) {
			largestPowerTime = PowerTimeMultiPlyer;
		}
		if (largestPowerTime < PowerTimeSheild) {
			largestPowerTime = PowerTimeSheild;
		}
		if (largestPowerTime < PowerTimeBoost) {
			largestPowerTime = PowerTimeBoost;
		}
		if (largestPowerTime < PowerTimeJumbo) {
			largestPowerTime = PowerTimeJumbo;
		}
		MinPowerRane += largestPowerTime;
		Debug.Log ("Val " + MinPowerRane);
		MaxPowerRange += largestPowerTime;
	}

	/// <summary>
	/// Below run speed 75, each step adds 5 to the player's speed and 0.1 to ForPlayerSpeed and
	/// flags TriggerSpeed. Starting from 50, five steps reach 75. At 75 or more, it stops the
	/// SpeedBoost chain by name instead.
	/// </summary>
	void SpeedBoster()
	{
		if(playerScript.playerRunSpeed<75)
		{
			ForPlayerSpeed+=.1f;
			playerScript.playerRunSpeed+=5;
			playerScript.TriggerSpeed=true;
		}
		else{
			StopCoroutine("SpeedBoost");
		}
	}


	/// <summary>
	/// Each run picks its wait through ManageRange, waits SpeedDivider seconds, starts the next run
	/// and then applies one step. Because the next run starts first, stopping by name inside
	/// SpeedBoster ends that new run and so the chain.
	/// </summary>
	IEnumerator SpeedBoost()
	{
		ManageRange();
		yield return new WaitForSeconds(SpeedDivider);
		StartCoroutine("SpeedBoost");
		SpeedBoster();
	}

	/// <summary>
	/// Integer Random.Range excludes the top, so ForPlayerSpeed between 2.2 and 2.4 gives a wait of
	/// 110 to 129 s. Values outside every band, such as 2.1 or 2.45, keep the previous
	/// SpeedDivider.
	/// </summary>
	void ManageRange()
	{
		if(ForPlayerSpeed >= 2.2f && ForPlayerSpeed <= 2.4f)
		{
			SpeedDivider=Random.Range(110,130);
			
		}
		if(ForPlayerSpeed >= 2.5f && ForPlayerSpeed <= 2.9f)
		{
			SpeedDivider=Random.Range(290,310);
			
		}
		if(ForPlayerSpeed >= 3f && ForPlayerSpeed <= 3.5f)
		{
			SpeedDivider=Random.Range(350,370);
		}
		if(ForPlayerSpeed >= 3.6f && ForPlayerSpeed <= 4.2f)
		{
			SpeedDivider=Random.Range(410,430);
		}
	}

    #endregion

	#region Powers

	public void SetPowerUp(PowerState power)
	{
		// Collecting a power already held in a slot restarts that slot. The fraction returns to 1,
		// the glow is hidden, the pending reset is stopped and the tick restarts. callingPowers
		// then starts a new reset with the full duration.
		if (CurrntPower == power) {
			tim=1;
			FirstGlowProgressbarIcon.SetActive(false);
			StopCoroutine ("PowerReset");
			CancelInvoke("Repeate");
			InvokeRepeating ("Repeate", 0.5f, 1);
			callingPowers(power);
		} else	if (CurrentPower2 == power) {
			_secondTim = 1;
			SecondGlowProgressbarIcon.SetActive(false);
			StopCoroutine ("PowerResetSEC");
			CancelInvoke("RepeateSecondPower");
			InvokeRepeating ("RepeateSecondPower", 0.5f, 1);
			callingSecondPowers(power);
		}
		// After a refresh of slot 1, CurrntPower equals power, so this test is false and the
		// power is not started twice.
		if (CurrntPower == PowerState.none && CurrentPower2 != power) {
			CurrntPower = power;
			InvokeRepeating ("Repeate", 0.5f, 1);
			callingPowers (CurrntPower);
		} else if (CurrentPower2 == PowerState.none && CurrntPower!= power) {
			CurrentPower2 = power;
			InvokeRepeating ("RepeateSecondPower", 0.5f, 1);
			callingSecondPowers (CurrentPower2);
		}


	}
	
	/// <summary>
	/// Started by name so SetPowerUp can stop and restart it. After the duration, it refills the
	/// HUD slider and undoes the effect unless slot 2 holds the same power. It then empties slot 1
	/// and cancels its tick.
	/// </summary>
	IEnumerator PowerReset(float duration)
	{
		yield return new WaitForSeconds (duration);
		clickmanager.progressSliderUpdate (1);
		if (CurrntPower == PowerState.invisiblity && CurrentPower2 != PowerState.invisiblity) {
			playerScript.ActivateTornado=false;
		} else if (CurrntPower == PowerState.magnet && CurrentPower2 != PowerState.magnet) {
			playerScript.ActivateMagnet=false;
		} else if (CurrntPower == PowerState.CoinDubler && CurrentPower2 != PowerState.CoinDubler) {
			jumboActivated=false;
		} else if (CurrntPower == PowerState.DubleJump && CurrentPower2 != PowerState.DubleJump) {
			playerScript.AllowDubleJump=false;
			PlyerTextChangerScript.enabled=true;
			PlyerTextChangerScript.EyeBlinkOn();
		} else if (CurrntPower == PowerState.BoostPowerup && CurrentPower2 != PowerState.BoostPowerup) {
			PlyerTextChangerScript.enabled=true;
			PlyerTextChangerScript.EyeBlinkOn();
			// Restores the speed that ControlBoostSpeed saved when the boost began.
			playerScript.PlayerRunSpeed=playerScript.PlayerOldSpeed;
			playerScript.TriggerSpeed=true;
			playerScript.ActiveBoost=false;
		} else if (CurrntPower == PowerState.nxMultiplyer && CurrentPower2 != PowerState.nxMultiplyer) {
			scoreMultiplierRunning=false;
			scoreMultiplierLabel.text = "1x";
			// The score multiplier lives on the ScoreManager attached to this same GameObject.
			GetComponent<ScoreManager>().DefaultDisVal = 1;
		}
		CurrntPower = PowerState.none;
		tim = 1;
		clickmanager.invisibleProgressPowerImage ();
		CancelInvoke("Repeate");
	}

	/// <summary>
	/// Slot 2 counterpart of PowerReset. It leaves the effect in place when slot 1 holds the same
	/// power.
	/// </summary>
	IEnumerator PowerResetSEC(float duration)
	{
		yield return new WaitForSeconds (duration);
		clickmanager.secondProgressSliderUpdate (1);
		if (CurrentPower2 == PowerState.invisiblity && CurrntPower != PowerState.invisiblity) {
			playerScript.ActivateTornado=false;
		} else if (CurrentPower2 == PowerState.magnet && CurrntPower != PowerState.magnet) {
			playerScript.ActivateMagnet=false;
		} else if (CurrentPower2 == PowerState.CoinDubler && CurrntPower != PowerState.CoinDubler) {
			jumboActivated=false;
		}  else if (CurrentPower2 == PowerState.DubleJump && CurrntPower != PowerState.DubleJump) {
			PlyerTextChangerScript.enabled=true;
			PlyerTextChangerScript.EyeBlinkOn();
			playerScript.AllowDubleJump=false;
		} else if (CurrentPower2 == PowerState.BoostPowerup && CurrntPower != PowerState.BoostPowerup) {
			PlyerTextChangerScript.enabled=true;
			PlyerTextChangerScript.EyeBlinkOn();
			playerScript.PlayerRunSpeed=playerScript.PlayerOldSpeed;
			playerScript.TriggerSpeed=true;
			playerScript.ActiveBoost=false;
		} else if (CurrentPower2 == PowerState.nxMultiplyer && CurrntPower != PowerState.nxMultiplyer) {
			scoreMultiplierRunning=false;
			scoreMultiplierLabel.text = "1x";
			GetComponent<ScoreManager>().DefaultDisVal = 1;
		}
		CurrentPower2 = PowerState.none;
		_secondTim = 1;
		clickmanager.invisibleSecondProgressPowerImage ();
		CancelInvoke("RepeateSecondPower");
	}



	/// <summary>
	/// Fires every second, starting 0.5 s after InvokeRepeating, and lowers tim by 1/duration so
	/// the bar empties as the reset fires. Example: a 7 s magnet loses about 0.143 per tick. A 0 s
	/// duration makes 1f/0 infinite in float math, so the bar drops at once.
	/// </summary>
	void Repeate()
	{
		if (CurrntPower == PowerState.CoinDubler) {
			tim = tim - 1f / PowerTimeCoindubler;
		} else if (CurrntPower == PowerState.magnet) {
			tim = tim - 1f / PowerTimeMagnet;
		} else if (CurrntPower == PowerState.invisiblity) {
			tim = tim - 1f / PowerTimeSheild;
		} else if (CurrntPower == PowerState.nxMultiplyer) {
			tim = tim - 1f / PowerTimeMultiPlyer;
		} else if (CurrntPower == PowerState.BoostPowerup) {
			tim = tim - 1f / PowerTimeBoost;
		} else if (CurrntPower == PowerState.jumboCoin) {
			tim = tim - 1f / PowerTimeJumbo;
		} else if (CurrntPower == PowerState.DubleJump) {
			tim = tim - 1f / PowerTimeDubleJump;
		}
		clickmanager.progressSliderUpdate (tim);
	}

	void RepeateSecondPower()
	{
		if (CurrentPower2 == PowerState.CoinDubler) {
			_secondTim = _secondTim - 1f / PowerTimeCoindubler;
		} else if (CurrentPower2 == PowerState.magnet) {
			_secondTim = _secondTim - 1f / PowerTimeMagnet;
		} else if (CurrentPower2 == PowerState.invisiblity) {
			_secondTim = _secondTim - 1f / PowerTimeSheild;
		} else if (CurrentPower2 == PowerState.nxMultiplyer) {
			_secondTim = _secondTim - 1f / PowerTimeMultiPlyer;
		} else if (CurrentPower2 == PowerState.BoostPowerup) {
			_secondTim = _secondTim - 1f / PowerTimeBoost;
		} else if (CurrentPower2 == PowerState.jumboCoin) {
			_secondTim = _secondTim - 1f / PowerTimeJumbo;
		} else if (CurrentPower2 == PowerState.DubleJump) {
			_secondTim = _secondTim - 1f / PowerTimeDubleJump;
		}
		clickmanager.secondProgressSliderUpdate (_secondTim);
	}

	/// <summary>
	/// Starts slot 1's reset with the power's own duration, applies the effect and shows the icon
	/// and glow pair. For magnet, this only sets PlayMagAnimBool; ActivateMagnet is cleared on
	/// reset.
	/// </summary>
	void callingPowers(PowerState selectedPower)
	{
		if (selectedPower == PowerState.CoinDubler) {
			StartCoroutine ("PowerReset", PowerTimeCoindubler);
			jumboActivated=true;
			clickmanager.showProgressPowerImage("jumboStar_circle", "CoinDoubler_icon_GLow");
		}
		else if (selectedPower == PowerState.invisiblity) {
			StartCoroutine ("PowerReset", PowerTimeSheild);
			Debug.Log("fsdfsff"+PowerTimeSheild);
			playerScript.ActivateTornado=true;
			clickmanager.showProgressPowerImage("shieldmultiplier_icon", "shieldmultiplier_icon_Glow");
		}
		else if (selectedPower == PowerState.magnet) {
			PlayMagAnimBool = true;
			StartCoroutine ("PowerReset", PowerTimeMagnet);
			clickmanager.showProgressPowerImage("megnetpower_icon", "megnetpower_icon_Glow");
		}
		else if (selectedPower == PowerState.nxMultiplyer) {
			StartCoroutine ("PowerReset", PowerTimeMultiPlyer);
			clickmanager.showProgressPowerImage("coinmultiplier_icon", "multiplierGlow_icon");
			scoreMultiplierRunning=true;
			scoreMultiplierLabel.text = "2x";
		}
		else if (selectedPower == PowerState.BoostPowerup) {
			StartCoroutine ("PowerReset", PowerTimeBoost);
			ControlBoostSpeed();
			clickmanager.showProgressPowerImage("boosts", "Boost_icon_Glow");
		}

		else if (selectedPower == PowerState.DubleJump) {
				StartCoroutine ("PowerReset", PowerTimeDubleJump);
			playerScript.AllowDubleJump=true;
			ChangeDublejumpTexture();
			clickmanager.showProgressPowerImage("DoubleJump_Circle", "DoubleJump_icon_Glow");
		}
	}

	/// <summary>
	/// Same as callingPowers, but drives slot 2's reset coroutine and HUD icons.
	/// </summary>
	void callingSecondPowers(PowerState selectedPower)
	{
		if (selectedPower == PowerState.CoinDubler) {
			StartCoroutine ("PowerResetSEC", PowerTimeCoindubler);
			jumboActivated=true;
			clickmanager.showSecondProgressPowerImage("jumboStar_circle", "CoinDoubler_icon_GLow");
		}
		else if (selectedPower == PowerState.invisiblity) {
			StartCoroutine ("PowerResetSEC", PowerTimeSheild);
			playerScript.ActivateTornado=true;
			clickmanager.showSecondProgressPowerImage("shieldmultiplier_icon", "shieldmultiplier_icon_Glow");
		}
		else if (selectedPower == PowerState.magnet) {
			PlayMagAnimBool = true;
			StartCoroutine ("PowerResetSEC", PowerTimeMagnet);
			clickmanager.showSecondProgressPowerImage("megnetpower_icon", "megnetpower_icon_Glow");
		}
		else if (selectedPower == PowerState.nxMultiplyer) {
			StartCoroutine ("PowerResetSEC", PowerTimeMultiPlyer);
			clickmanager.showSecondProgressPowerImage("coinmultiplier_icon", "multiplierGlow_icon");
			scoreMultiplierRunning=true;
			scoreMultiplierLabel.text = "2x";
		}
		else if (selectedPower == PowerState.BoostPowerup) {
			StartCoroutine ("PowerResetSEC", PowerTimeBoost);
			ControlBoostSpeed();
			clickmanager.showSecondProgressPowerImage("boosts", "Boost_icon_Glow");
		}
			
		else if (selectedPower == PowerState.DubleJump) {
			StartCoroutine ("PowerResetSEC", PowerTimeDubleJump);
			playerScript.AllowDubleJump=true;
			ChangeDublejumpTexture();
			clickmanager.showSecondProgressPowerImage("DoubleJump_Circle", "DoubleJump_icon_Glow");
		}
	}
	#endregion

	/// <summary>
	/// Sets generatePower at the start of every run, including the first, before any wait. It then
	/// waits and restarts itself with a fresh delay; the float Random.Range includes both
	/// MinPowerRane and MaxPowerRange.
	/// </summary>
	IEnumerator ManagePowerRoutine(float delay)
	{
		generatePower = true;
		yield return new WaitForSeconds (delay);

		TestValForPowerUp=Random.Range(MinPowerRane,MaxPowerRange);
		StartCoroutine ("ManagePowerRoutine",TestValForPowerUp);
	}

	/// <summary>
	/// The ActiveBoost guard stops a refreshed boost from adding 40 again or saving the boosted
	/// speed as the old one. Example: at 50, the saved speed is 50 and the boosted speed is 90. The
	/// reset returns it to 50.
	/// </summary>
	void ControlBoostSpeed()
	{
		if(!playerScript.ActiveBoost)
		{
		PlyerTextChangerScript.enabled=false;
		PlyerTextChangerScript.CencelBlinkOn();
		PlyerTextChangerScript.CencelBlinkOFF();
		PlyerMesh.renderer.material.mainTexture=boostTexture;
		playerScript.ActiveBoost=true;
		playerScript.PlayerOldSpeed=playerScript.PlayerRunSpeed;
		playerScript.TriggerSpeed=true;
		playerScript.PlayerRunSpeed+=40f;
		}
	}

	/// <summary>
	/// Called right after AllowDubleJump is set to true, so the check passes there. It stops the
	/// texture changer's blinking and swaps the mesh texture; the resets turn the changer and
	/// blinking back on.
	/// </summary>
	void ChangeDublejumpTexture()
	{
		if (playerScript.AllowDubleJump) {
						PlyerTextChangerScript.enabled = false;
						PlyerTextChangerScript.CencelBlinkOn ();
						PlyerTextChangerScript.CencelBlinkOFF ();
						PlyerMesh.renderer.material.mainTexture = DubleJumpTexture;
		}
	}

	#region Enums

	/// <summary>
	/// Slot values; none marks a free slot.
	/// </summary>
	public enum PowerState { none, magnet, invisiblity, medikit, CoinDubler,nxMultiplyer,jumboCoin,BoostPowerup,DubleJump};

	#endregion
	}
