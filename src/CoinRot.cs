/*
 * Handles what the player's collider runs into, choosing the reaction by the other object's tag.
 * Start looks up the managers on the GameManager object and the audio manager by path. It also
 * gathers two pools of flash effects by tag and hides every one of them. A power-up pickup sets a
 * power state on PowerUpManager, plays the power sound, shows a free power flash above the pickup,
 * hides that flash after 0.2 s, and deactivates the pickup. Coins and jumbo coins add to
 * ScoreManager on the same GameManager object instead of setting a power state.
 */
using UnityEngine;
using System.Collections;

public class CoinRot : MonoBehaviour {

	public bool sartCamBool;
	GameObject MyAudiomanager;
	/// <summary>
	/// Flash pools filled in Start; an entry counts as free while it is inactive.
	/// </summary>
	GameObject[] coinParticleEffects;
	GameObject[] PowerParticleEffects;
	GameObject selectParticleEffect;
	/// <summary>
	/// Most recent power flash taken from its pool; PowerParticalReset reads it as soon as it
	/// starts.
	/// </summary>
	GameObject selectPowerParticleEffect;
	PowerUpManager gameManager;
	GameState gameManagerState;
	public Texture particlatexture;
	public ClickManagerHUD _click;
	public GameObject MyPlayer;
	AudiomanagerScript audioManager;
	PlayerScript playerScript;
	
	void Start () 
	{
		// transform.root reaches the topmost object, so PlayerScript is found even when this
		// collider sits on a child of the player.
		playerScript = (PlayerScript)transform.root.GetComponent(typeof(PlayerScript));
		coinParticleEffects= GameObject.FindGameObjectsWithTag("FlashFX");
		PowerParticleEffects = GameObject.FindGameObjectsWithTag("PowerFlashFX");
		gameManager = (PowerUpManager)GameObject.Find("GameManager").GetComponent(typeof(PowerUpManager));
		gameManagerState = (GameState)GameObject.Find("GameManager").GetComponent(typeof(GameState));
		// A leading slash makes Find match this exact hierarchy path from the scene root.
		MyAudiomanager = GameObject.Find("/MyCam/Main Camera/AudioManager");
		audioManager =(AudiomanagerScript) MyAudiomanager.GetComponent(typeof(AudiomanagerScript));
		// Hiding every pooled flash first lets SelectCoinParticle and SelectPowerParticle treat
		// all of them as free.
		HandleFlashFX();
		HandlePowerFlashFX();
	}
	

	void OnTriggerEnter(Collider other) {
		
		// The checks are separate ifs, but each tag is tested once and an object has one tag, so
		// at most one branch runs per contact.
		if(other.gameObject.tag == "CoinDubler")
		{
			gameManager.SetPowerUp(PowerUpManager.PowerState.CoinDubler);
			audioManager.PowerSound();
			selectPowerParticleEffect = SelectPowerParticle();
		    selectPowerParticleEffect.SetActiveRecursively(true);
			// Power flashes sit 8 units above the pickup; a pickup at (5, 1, 40) gets its flash at
			// (5, 9, 40).
			selectPowerParticleEffect.transform.position = new Vector3(other.gameObject.transform.position.x ,other.gameObject.transform.position.y+8 ,other.gameObject.transform.position.z);
			selectPowerParticleEffect.transform.rotation = Quaternion.identity;
			// The reset hides the flash chosen here 0.2 s later.
			StartCoroutine(PowerParticalReset());
	        other.gameObject.SetActiveRecursively(false);
			
		}
		if(other.gameObject.tag == "DisDubler")
		{
			gameManager.SetPowerUp(PowerUpManager.PowerState.nxMultiplyer);
			audioManager.PowerSound();
			selectPowerParticleEffect = SelectPowerParticle();
			selectPowerParticleEffect.SetActiveRecursively(true);
			selectPowerParticleEffect.transform.position = new Vector3(other.gameObject.transform.position.x ,other.gameObject.transform.position.y+8 ,other.gameObject.transform.position.z);
			selectPowerParticleEffect.transform.rotation = Quaternion.identity;
			StartCoroutine(PowerParticalReset());
			
			ScoreManager scoreM =(ScoreManager) gameManager.GetComponent(typeof(ScoreManager));
			// Besides the power state, this pickup writes 2 straight into ScoreManager's
			// DefaultDisVal.
			scoreM.DefaultDisVal = 2;
			other.gameObject.SetActiveRecursively(false);
		}
		
			
		if(other.gameObject.tag == "Coins")
		{
			// CoinDubler in either of the two power slots makes the call pass 2 rather than 1 as
			// totalCoinNormal's second argument.
			if(gameManager.CurrntPower == PowerUpManager.PowerState.CoinDubler || gameManager.CurrentPower2 == PowerUpManager.PowerState.CoinDubler)
			{
				ScoreManager scoreM =(ScoreManager) gameManager.GetComponent(typeof(ScoreManager));
			    scoreM.totalCoinNormal(1, 2); 
			}
			else{
			ScoreManager scoreM =(ScoreManager) gameManager.GetComponent(typeof(ScoreManager));
			scoreM.totalCoinNormal(1, 1);
				audioManager.CoinSound();
			}
			selectParticleEffect = SelectCoinParticle();
		    selectParticleEffect.SetActiveRecursively(true);
	        // Coin flashes appear at the coin itself, without the 8-unit lift used for power
	        // flashes.
	        selectParticleEffect.transform.position = other.gameObject.transform.position;
            selectParticleEffect.transform.rotation = Quaternion.identity;
	        other.gameObject.SetActive(false);

		}
		
		if(other.gameObject.tag == "magnet")
		{
			gameManager.SetPowerUp(PowerUpManager.PowerState.magnet);
			audioManager.PowerSound();
			selectPowerParticleEffect = SelectPowerParticle();
		    selectPowerParticleEffect.SetActiveRecursively(true);
			selectPowerParticleEffect.transform.position = new Vector3(other.gameObject.transform.position.x ,other.gameObject.transform.position.y+8 ,other.gameObject.transform.position.z);
			selectPowerParticleEffect.transform.rotation = Quaternion.identity;
			// The magnet also sets a flag on the player's PlayerScript as well as the power state.
			playerScript.ActivateMagnet = true;
			StartCoroutine(PowerParticalReset());
	        other.gameObject.SetActiveRecursively(false);
			
		}
		if(other.gameObject.tag == "invinci")
		{
			gameManager.SetPowerUp(PowerUpManager.PowerState.invisiblity);
			audioManager.PowerSound();
			selectPowerParticleEffect = SelectPowerParticle();
		    selectPowerParticleEffect.SetActiveRecursively(true);
			selectPowerParticleEffect.transform.position = new Vector3(other.gameObject.transform.position.x ,other.gameObject.transform.position.y+8 ,other.gameObject.transform.position.z);
			selectPowerParticleEffect.transform.rotation = Quaternion.identity;
			StartCoroutine(PowerParticalReset());
	        other.gameObject.SetActiveRecursively(false);
			
		}
		if(other.gameObject.tag == "jumboCoin")
		{
			ScoreManager scoreM =(ScoreManager) gameManager.GetComponent(typeof(ScoreManager));
			// Jumbo coins pass PowerTimeJumbo as the second argument, ignore the doubler and set
			// no power state.
			scoreM.totalCoinNormal(1, gameManager.PowerTimeJumbo);
			selectPowerParticleEffect = SelectPowerParticle();
			selectPowerParticleEffect.SetActiveRecursively(true);
			selectPowerParticleEffect.transform.position = new Vector3(other.gameObject.transform.position.x ,other.gameObject.transform.position.y+8 ,other.gameObject.transform.position.z);
			selectPowerParticleEffect.transform.rotation = Quaternion.identity;
			StartCoroutine(PowerParticalReset());
			audioManager.PowerSound();
	        other.gameObject.SetActiveRecursively(false);
		}
		
		if(other.gameObject.tag == "BoostPowerUp")
		{

			gameManager.SetPowerUp(PowerUpManager.PowerState.BoostPowerup);
			audioManager.PowerSound();
			selectPowerParticleEffect = SelectPowerParticle();
			selectPowerParticleEffect.SetActiveRecursively(true);
			selectPowerParticleEffect.transform.position = new Vector3(other.gameObject.transform.position.x ,other.gameObject.transform.position.y+8 ,other.gameObject.transform.position.z);
			selectPowerParticleEffect.transform.rotation = Quaternion.identity;
			StartCoroutine(PowerParticalReset());

			other.gameObject.SetActiveRecursively(false);
		}
		
		if(other.gameObject.tag  == "dublejumpPowerTag")
		{
			
			gameManager.SetPowerUp(PowerUpManager.PowerState.DubleJump);
		audioManager.PowerSound();
			selectPowerParticleEffect = SelectPowerParticle();
			selectPowerParticleEffect.SetActiveRecursively(true);
			selectPowerParticleEffect.transform.position = new Vector3(other.gameObject.transform.position.x ,other.gameObject.transform.position.y+8 ,other.gameObject.transform.position.z);
			selectPowerParticleEffect.transform.rotation = Quaternion.identity;
			StartCoroutine(PowerParticalReset());
			
			other.gameObject.SetActiveRecursively(false);
		}
	}
	/// <summary>
	/// Linear scan that returns the first inactive coin flash, or null when all are active.
	/// </summary>
	GameObject SelectCoinParticle()
	{
		foreach(GameObject par in coinParticleEffects)
		{
			if(!par.active)
			{
				return par;
			}
		}
		return null;
	}
	/// <summary>
	/// Same scan over the power flash pool.
	/// </summary>
	GameObject SelectPowerParticle()
	{
		foreach(GameObject par in PowerParticleEffects)
		{
			if(!par.active)
			{
				return par;
			}
		}
		return null;
	}
	void HandleFlashFX()
	{
		foreach(GameObject par in coinParticleEffects)
		{
			par.SetActiveRecursively(false);
		}
		
	}
	void HandlePowerFlashFX()
	{
		foreach(GameObject par in PowerParticleEffects)
		{
			par.SetActiveRecursively(false);
		}
	}
	
	
	
	/// <summary>
	/// WaitForSeconds counts scaled time, so while Time.timeScale is 0 the flash stays on screen.
	/// </summary>
	IEnumerator PowerParticalReset()
	{
		// Taken before the wait, so a later pickup's flash does not take this one's place.
		GameObject powerParticleEffect = selectPowerParticleEffect;
		yield return new WaitForSeconds(0.2f);
	    powerParticleEffect.SetActiveRecursively(false);
	}
}
