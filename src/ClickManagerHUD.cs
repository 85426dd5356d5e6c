/*
 * Drives the game's UI screens by turning the main menu, gameplay, pause, game-over, leaderboard
 * and shop panels on and off, and writes the current phase into the shared GameState component.
 * Start looks up scene components and reads PlayerPrefs flags (GAME_STATE, FirstHUD) that buttons
 * write before reloading a scene, so a reload can skip the menu and begin play at once. When
 * called during play, the public Show and progress methods update the score, star count, lives and
 * two power-up bars. Pausing sets the time scale to zero and starts a chain of idle animations on
 * the player that runs until CancelInvoke. The sound setting is kept in the "sound" preference and
 * applied by muting the audio sources found at start.
 */
using UnityEngine;
using Welderex;

public class ClickManagerHUD : MonoBehaviour
{
		public GameObject _mainMenuHUD;
		public GameObject _settingMenuHUD;
		public GameObject _scrollViewHUD;
		public GameObject _leaderBoardHUD;
		public GameObject loadingSprite;
		StoreManagement storeInformation;
		public GameObject _facebookLeaderBoardHUD;
		public GameObject _centerHUD;
		public GameObject _gamePlayHUD;
		public GameObject _soundButton;
		public GameObject _gamePauseHUD;
		public GameObject _progressbar;
		public GameObject _multiplyerIcon;
		public GameObject _secondProgressbar;
		public GameObject _secondMultiplyerIcon;
		public GameObject _glowMultiplyerIcon;
		public GameObject _glowSecondMultiplyerIcon;
		public GameObject _gameOverHUD;
		public GameObject MyPlayer;
		public GameState gameStateScript;
		public UILabel TotalScoreGamPlay;
		public UILabel TotalScoreGameOver;
		public UILabel TotalStarGamPlay;
		public UILabel TotalStarGameOver;
		public UISprite Head1;
		public UISprite Head2;
		public UISprite Head3;
		public bool check;
	
		GameObject PlyerMesh;
		float AnimSpeedOnPauseG1;
		float AnimSpeedOnPauseG2;
		float AnimSpeedOnPauseJng1;
		float AnimSpeedOnPauseJng2;
		AnimationState AnimationStateObj;
	
		public Texture idleTexture;
		PowerUpManager powerUpManagerScript;
		public float frist;
		public float second;
		UISprite progressBar_Sprite;
		UISprite secondProgressBar_Sprite;
		UISprite glowProgressBar_Sprite;
		UISprite glowSecondProgressBar_Sprite;
		UISlider slider;
		UISlider secondSlider;
		AudioSource audioSound;
		FacebookManagement facebookInformation;
		private float pauseEndTime;
		User currentUser;
		AudioSource[] audioSources;
		BoardScript boardScript;
		ScoreManager scoreScript;
		UISlicedSprite bg;

		void Awake ()
		{
				
		}

		// Use this for initialization
		void Start ()
		{
				// scoreScript is looked up on every platform because GameOverHUD reads it; if no
				// GameManager object exists, GetComponent is called on null and throws.
				scoreScript = GameObject.Find ("GameManager").GetComponent<ScoreManager> ();

				FlurryAndroid.onStartSession ("YOUR_FLURRY_API_KEY", true, false, true);
				
		// The board, current-user and Facebook lookups run only on Android and iOS, so on other
		// platforms those fields stay null.
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) 
		{
			boardScript = GameObject.Find ("BoardManager").GetComponent<BoardScript> ();
		}


				storeInformation = GameObject.Find ("WelderexManagement").GetComponent<StoreManagement> ();
	
				// Captures the AudioSources that are active at this moment; StartSound and
				// StopSound only walk this array, so sources created after Start are not muted or
				// unmuted by them.
				audioSources = FindObjectsOfType (typeof(AudioSource)) as AudioSource[];
	

				// Applies the stored sound preference before any button is pressed; any value
				// other than "off" unmutes.
				if (PlayerPrefs.GetString ("sound").Equals ("off")) {
						StopSound ();
				} else {
						StartSound ();
				}

				// The sprite name of this background doubles as the on/off state that
				// CallSoundButton reads.
				bg = _soundButton.transform.FindChild ("Background").gameObject.GetComponent<UISlicedSprite> ();


				if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
						currentUser = GameObject.Find ("WelderexManagement").GetComponent<StoreManagement> ().CurrentUser;
						facebookInformation = GameObject.Find ("WelderexManagement").GetComponent<FacebookManagement> ();
				}	
		
		// -----------       PLAY BUTTON COMMANDS    ---------------

				if (PlayerPrefs.GetInt ("GAME_STATE") == 0) {
			
				} else {
					
						// GAME_STATE is set to 1 by the restart and play-again buttons just before
						// they reload the scene; a nonzero value skips the menu and starts play,
						// and it is reset to 0 so a later load shows the menu again.
						_mainMenuHUD.SetActive (false);
						_gamePlayHUD.SetActive (true);
						PlayerPrefs.SetInt ("GAME_STATE", 0);
						gameStateScript.gameStateObj = GameState.GameStateEnum.GameStart;
				}
			
				// FirstHUD is set to 1 when the tutorial is launched. Testing 2 before 1 means
				// each Start moves it on by only one step: 1 becomes 2 on one load, 2 becomes 3 on
				// the next, and both loads skip the menu; at 0 or 3 neither branch runs.
				if (PlayerPrefs.GetInt ("FirstHUD") == 2) {
					
						PlayerPrefs.SetInt ("FirstHUD", 3);
					
						_mainMenuHUD.SetActive (false);
						_gamePlayHUD.SetActive (true);
						gameStateScript.gameStateObj = GameState.GameStateEnum.GameStart;
				}
				if (PlayerPrefs.GetInt ("FirstHUD") == 1) {
						
						PlayerPrefs.SetInt ("FirstHUD", 2);
						
						_mainMenuHUD.SetActive (false);
						_gamePlayHUD.SetActive (true);
						gameStateScript.gameStateObj = GameState.GameStateEnum.GameStart;
				}
				
				// The power-up bar methods below use these sprite and slider references without
				// null checks, so Start must have run before any of them is called.
				powerUpManagerScript = GameObject.Find ("GameManager").GetComponent<PowerUpManager> ();
				glowProgressBar_Sprite = _glowMultiplyerIcon.GetComponent<UISprite> ();
				glowSecondProgressBar_Sprite = _glowSecondMultiplyerIcon.GetComponent<UISprite> ();
				progressBar_Sprite = _multiplyerIcon.GetComponent<UISprite> ();
				secondProgressBar_Sprite = _secondMultiplyerIcon.GetComponent<UISprite> ();
				slider = _progressbar.GetComponent<UISlider> ();
				secondSlider = _secondProgressbar.GetComponent<UISlider> ();
				audioSound = GameObject.Find ("/MyCam/Main Camera").gameObject.GetComponent<AudioSource> ();

				if (slider == null) {
						return;
				}
		}
		// ============================== BUTTON CLICK LOGIC    START  ==========================

		//============================== MainMenu Class obj   Method ================================

		// _____________________MAIN MENU BUTTON___________________________
		public void PlayButtonMainMenu ()
		{
				FlurryAndroid.logEvent ("playbuttonclick");
				PlayerPrefs.SetInt("ForFirst_Time",1);
				_mainMenuHUD.SetActive (false);
				_gamePlayHUD.SetActive (true);	

				// On the first press (tutorial899 still 0) the tutorial scene is loaded and
				// FirstHUD is set to 1, so Start goes straight into play when this scene loads
				// again; later presses start the game in place.
				if (PlayerPrefs.GetInt ("tutorial899") == 0) 
				{
						PlayerPrefs.SetInt("FirstHUD",1);
						PlayerPrefs.SetInt ("tutorial899", 1);
						Application.LoadLevel ("TutorialScene");
						Debug.Log ("load");
				} 
				else 
				{
						gameStateScript.gameStateObj = GameState.GameStateEnum.GameStart;
				}
		
		}

		public void RateThisApp ()
		{
				FlurryAndroid.logEvent ("RateAppButtonClick");
				Application.OpenURL("market://details?id=com.nightrunner.melrilin");
		
		}

		public void MoreApp ()
		{
				FlurryAndroid.logEvent ("MoreAppButtonClick");
				Application.OpenURL ("http://moreapps.example/webmoreapp/index.php?packagename=com.nightrunner.melrilin");
		
		}

		public void HighScoreBtnMainMenu ()
		{
				FlurryAndroid.logEvent ("leaderboard_screenclick", true);
				_mainMenuHUD.SetActive (false);
				if (!_mainMenuHUD.active) {
						
						_leaderBoardHUD.SetActive (true);
				
				}
		
		}

		public void ShopBtnMainMenu ()
		{

		}

		public void ShareBtnMainMenu ()
		{
				
		}
		
	
	
		public void SettingBtnMainMenu ()
		{
		
		}

		public void CallSoundButton ()
		{
			// The sprite name is the toggle state: "sound_on" switches to off, and any other name
			// switches to on. The choice is saved in the "sound" preference that Start and
			// GamePauseHUD read.
			if (bg.spriteName == "sound_on") {
				PlayerPrefs.SetString ("sound", "off");
				bg.spriteName = "sound_off";
				Debug.Log ("Sound Off");
				StopSound ();
				
			} else {
				bg.spriteName = "sound_on";
				PlayerPrefs.SetString ("sound", "on");
				StartSound ();	
			}
		}

		//_______________  GAME PLAY HUD   _______________________
		public void GamePauseHUD ()
		{
				// A time scale of 0 freezes time-scaled movement and physics while the pause panel
				// is shown; ResumeBtnGmPause sets it back to 1.
				Time.timeScale = 0.0f;
				_gamePauseHUD.SetActive (true);
			    
			    
				// Starts the player's idle cycle of breath, jog and footwork, each step four
				// seconds apart, repeating until CancelInvoke.
				Invoke ("IdleBreathAnimMethod", 0.0f);
			
				// Brings the sound button sprite back in line with the saved preference each time
				// the pause panel opens.
				if(PlayerPrefs.GetString("sound").Equals("off"))
					bg.spriteName = "sound_off";
				else
					bg.spriteName = "sound_on";
		}

		/// <summary>
		/// Sets the first bar's icon and glow sprite names and shows the bar. The glow object's
		/// active state is left as it is until progressSliderUpdate turns it on.
		/// </summary>
		public void showProgressPowerImage (string power,string glow_power)
		{		
				progressBar_Sprite.spriteName = power;
				glowProgressBar_Sprite.spriteName = glow_power; 
				_multiplyerIcon.SetActive (true);
				_progressbar.SetActive (true);
		}

		public void showSecondProgressPowerImage (string secondpower,string glow_power)
		{
				secondProgressBar_Sprite.spriteName = secondpower; 
				glowSecondProgressBar_Sprite.spriteName = glow_power; 
				_secondMultiplyerIcon.SetActive (true);
				_secondProgressbar.SetActive (true);
			
		}

		/// <summary>
		/// Also hides the glow icon, so the glow starts off the next time the bar is shown.
		/// </summary>
		public void invisibleProgressPowerImage ()
		{
				_multiplyerIcon.SetActive (false);
				_progressbar.SetActive (false);
				_glowMultiplyerIcon.SetActive (false);
			
		}

		public void invisibleSecondProgressPowerImage ()
		{
				_secondMultiplyerIcon.SetActive (false);
				_secondProgressbar.SetActive (false);
				_glowSecondMultiplyerIcon.SetActive (false);
				
		}

		/// <summary>
		/// x is the slider fill. Once it reaches 0.296 or below, the glow icon turns on and stays
		/// on until invisibleProgressPowerImage. For example, 0.5 leaves it off and 0.29 turns it
		/// on.
		/// </summary>
		public void progressSliderUpdate (float x)
		{
				if (x <= 0.296f && !_glowMultiplyerIcon.active) {
						_glowMultiplyerIcon.SetActive (true);
				}

				slider.sliderValue = x;
		
		}

		/// <summary>
		/// Same threshold rule as progressSliderUpdate, applied to the second bar and its glow
		/// icon.
		/// </summary>
		public void secondProgressSliderUpdate (float x)
		{
				if (x <= 0.296f && !_glowSecondMultiplyerIcon.active) {
					_glowSecondMultiplyerIcon.SetActive (true);
				}
				secondSlider.sliderValue = x;
 
		}

		//_______________  GAME PAUSE HUD   _______________________	

		public void ResumeBtnGmPause ()
		{
		
				// Restores normal time. CancelInvoke drops every pending Invoke on this component,
				// which ends the idle animation cycle started in GamePauseHUD.
				Time.timeScale = 1.0f;
				FlurryAndroid.logEvent ("GamePauseResumeButton_Click");
				CancelInvoke ();
				_gamePauseHUD.SetActive (false);
				gameStateScript.gameStateObj = GameState.GameStateEnum.GameStart;
		
		}

		public void RestartBtnGmPause ()
		{
		
				FlurryAndroid.logEvent ("RestartButtonGmaePauseClick");
				// Flags the reloaded scene to skip the menu and start play at once (see Start).
				PlayerPrefs.SetInt ("GAME_STATE", 1);
				Application.LoadLevel ("test");
		}

		public void HomeBtnGmPause ()
		{
		
				FlurryAndroid.logEvent ("HomeBtnGamePauseClick");
				Application.LoadLevel ("test");
		
		}

		public void SoundBtnGmPause ()
		{

		}

		void SettingButton ()
		{
				_settingMenuHUD.SetActive (true);
				_mainMenuHUD.SetActive (false);
		
		
		}

		void ShowScrollView ()
		{
				FlurryAndroid.logEvent ("ShopButton_Click_mainmenu");
				// Records in "Back_Handle" which screen opened the shop; ShopBtnGmOver writes
				// "GameOver_HUD" instead.
				PlayerPrefs.SetString ("Back_Handle", "Menu_HUD");
				_mainMenuHUD.SetActive (false);
				if (!_mainMenuHUD.active) {
						
						_scrollViewHUD.SetActive (true);
				
				}
		
		
		}

		// Update is called once per frame
		void Update ()
		{

		}



		//====================== MainMenu Class obj Method   END  =======================





		//====================== In Game Play HUD  Start  =======================
		// _____________________   In GamePlayHUD_________________________
		public void GameOverHUD (float score, int star)
		{
				// The labels are filled only on Android and iOS; on other platforms the panels
				// switch without updating them.
				if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
				{
					// Shows the larger of the saved high score and this run's distance, truncated
					// to an int; a tie shows the distance. With HighScore 500, a distance of 320.7
					// shows 500 and 612.4 shows 612.
					if(scoreScript.DistanceCoverd < PlayerPrefs.GetInt("HighScore"))
					{
						TotalScoreGameOver.text = PlayerPrefs.GetInt("HighScore").ToString();
					}
					else
					{
						TotalScoreGameOver.text =((int)scoreScript.DistanceCoverd).ToString();
					}
						
					
						// The star total shown adds this run's collected coins to the user's
						// current main balance.
						TotalStarGameOver.text =(Welderex.IAP.GetCurrentUserMainBalance()+scoreScript.totalCoinCollect).ToString();
				}
				_gamePlayHUD.SetActive(false);
				_gameOverHUD.SetActive(true);
				
		}


		//============================== game Over Class object==================

		// ______________________ Game Over  Button________________________
		public void ShopBtnGmOver ()
		{
		
				FlurryAndroid.logEvent ("ShopButtonClick_GameOver");
				PlayerPrefs.SetString ("Back_Handle", "GameOver_HUD");
				// With the state at None, OnApplicationPause no longer opens the pause panel while
				// the shop is shown.
				gameStateScript.gameStateObj = GameState.GameStateEnum.None;
				_gameOverHUD.SetActive (false);
				if (!_gameOverHUD.active) {
						
						_scrollViewHUD.SetActive (true);
				
				}
		
		}

		public void HomeButtonClick()
		{
				FlurryAndroid.endTimedEvent ("leaderboard_screenclick");
				loadingSprite.gameObject.SetActive(false);
			    _mainMenuHUD.SetActive(true);
				_leaderBoardHUD.SetActive(false);
		}

		public void PlayBtnGmOver ()
		{
		
				// Same restart flag as RestartBtnGmPause; CancelInvoke clears any idle animation
				// step still pending.
				PlayerPrefs.SetInt ("GAME_STATE", 1);
				Application.LoadLevel ("test");
				CancelInvoke ();
		}

		public void HomeBtnGmOver ()
		{
				Application.LoadLevel ("test");
		
		}
		//============================== game Over Class object  END==================


		public void ShowScore (float score)
		{
				TotalScoreGamPlay.text = ((int)score).ToString ();
		}

		public void ShowStar (int star)
		{
				TotalStarGamPlay.text = star.ToString ();
		}

		public void ShowLife (int lifeCount)
		{
				// Hides one head icon per call: 1 hides Head3, 2 hides Head2 and 3 hides Head1.
				// Other values change nothing, and nothing here enables the icons again.
				if (lifeCount == 1) {
						Head3.enabled = false;
				} else if (lifeCount == 2) {
						Head2.enabled = false;
			
				} else if (lifeCount == 3) {
						Head1.enabled = false;
			
				}
		
	
		}
		//====================== In Game Play HUD  END  =======================
	
	
		public void IdleBreathAnimMethod ()
		{
				// Each step of the cycle schedules only the next one, four seconds later, so at
				// most one of these Invokes is pending at a time.
				MyPlayer.animation.CrossFade ("IdleBreath");
				Invoke ("IdleJogAnimMethod", 4.0f);
		}


		void IdleJogAnimMethod ()
		{
				MyPlayer.animation.CrossFade ("idleJog");
				Invoke ("IdleFootAnimMethod", 4.0f);
		}

		void IdleFootAnimMethod ()
		{
				MyPlayer.animation.CrossFade ("IdleFootWorkRefine");
				Invoke ("IdleBreathAnimMethod", 4.0f);
		}

		void OnApplicationPause (bool pauseStatus)
		{
				// The pause panel opens only while the state is GameStart; in any other state
				// nothing happens.
				if (gameStateScript.gameStateObj == GameState.GameStateEnum.GameStart) {	
						GamePauseHUD ();
				}
		}
		void FaceBookLogIN ()
		{
		
		}

		void FacebookLogInGameOver()
		{
		}

		void StartSound ()
		{
				// audioSources must already be assigned in Start; this loop touches only the
				// sources captured there.
				foreach (AudioSource audio in audioSources) {
						audio.mute = false;
				} 
		
	
		}

		void StopSound ()
		{
				foreach (AudioSource audio in audioSources) {
			
						audio.mute = true;
				}
		}

				void OnApplicationQuit ()
				{			
						PlayerPrefs.SetString ("sound", null);
				}

}
