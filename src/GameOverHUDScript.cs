/*
 * Controls the game-over panel. Each enable logs the saved high score, looks up the store,
 * Facebook and online-status components and, on Android or iPhone, shows either the friends
 * leaderboard or the login panel. Escape reloads the test scene, but only after a one-second delay
 * that restarts with every enable. Login and retry paths check connectivity and start a Facebook
 * login when needed. On success they start a friend search and the game-over leaderboard coroutine
 * on FacebookManagement.
 */
using UnityEngine;
using System.Collections;
using Welderex;

public class GameOverHUDScript : MonoBehaviour {

	public GameObject logInHUD;
	public GameObject leaderBoardHUD;
	public GameObject loadingSprite;

	public GameObject MenuScreen;
	public GameObject GameOverScreen;
	
	StoreManagement storeInformation;
	FacebookManagement facebookInformation;
	
	PlayerOnlineInformation playerOnlineInformation;
	
	Welderex.User currentUser;
	
	public GameObject tryAgainImage;
	public GameObject logInImage;
	
	/// <summary>
	/// False until one second after each enable, so escape is ignored during that time.
	/// </summary>
	bool backValue;
	
	void OnEnable () 
	{	
		StartCoroutine("WaitAndEnableBack");
		
		FlurryAndroid.logEvent("Highscore" + PlayerPrefs.GetInt("HighScore"));
		
		storeInformation = GameObject.Find("WelderexManagement").GetComponent<StoreManagement>();
		
		currentUser = storeInformation.CurrentUser;
		
		facebookInformation = GameObject.Find("WelderexManagement").GetComponent<FacebookManagement>();
		
		// On other platforms playerOnlineInformation is not looked up and the HUD panels keep
		// their current state.
		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		{
			playerOnlineInformation = GameObject.Find("WelderexStore").GetComponent<PlayerOnlineInformation>();
			SetFacebookLeaderBoard();
		}
	}
	
	void OnDisable()
	{
		backValue = false;
	}
	
	IEnumerator WaitAndEnableBack()
	{
		yield return new WaitForSeconds(1f);
		backValue = true;
	}
	
	void Update()
	{
		if(Input.GetKey("escape") && backValue)
		{
			Application.LoadLevel("test");
		}
	}
	
	public void SetFacebookLeaderBoard()
	{
		if(playerOnlineInformation.IsPlayerOnline)
		{
			if(storeInformation.CurrentUser.UserIsRegisteredFacebook) // log in && Facebook log in
			{
				leaderBoardHUD.SetActive(true);
				logInHUD.SetActive(false);
				
				// A search starts only when no friends are loaded yet. DisplayLeaderBoard starts
				// either way and waits for the ranked list. It runs on FacebookManagement, so it
				// keeps going if this panel is disabled.
				if(facebookInformation.FbFriends.Count == 0)
				{
					facebookInformation.DisplayFacebookFriends("GameOver OnEnable");
				}
				
				facebookInformation.StartCoroutine(facebookInformation.DisplayLeaderBoard());
			}
			else if(!storeInformation.CurrentUser.UserIsRegisteredFacebook)
			{
				logInHUD.SetActive(true);
				leaderBoardHUD.SetActive(false);
			}
		}
		else if(!playerOnlineInformation.IsPlayerOnline)
		{
			logInHUD.SetActive(true);
			leaderBoardHUD.SetActive(false);
		}
	}
	
	void LogIn()
	{
		if(playerOnlineInformation.IsPlayerOnline)
		{
			if(currentUser.UserIsRegisteredFacebook)
			{
				leaderBoardHUD.SetActive(true);
				logInHUD.SetActive(false);
				
				facebookInformation.DisplayFacebookFriends("GameOver LogIn");
				facebookInformation.StartCoroutine(facebookInformation.DisplayLeaderBoard());
			}
			else if(!currentUser.UserIsRegisteredFacebook)
			{
				// The result arrives in FacebookLogInCallBack2; a failed login leaves the panels
				// unchanged.
				User.FacebookLogin(FacebookLogInCallBack2);
			}
		}
		else if(!playerOnlineInformation.IsPlayerOnline)
		{
			// Offline, the login image is swapped for the try-again image.
			tryAgainImage.SetActive(true);
			logInImage.SetActive(false);
		}
	}
	
	[MonoPInvokeCallback(typeof(Action))]
	public void FacebookLogInCallBack2(bool success, Error error, string itemID, Actions action)
	{
		if(success)
		{
			leaderBoardHUD.SetActive(true);
			logInHUD.SetActive(false);
			facebookInformation.DisplayFacebookFriends("GameOver Facebook LogIn Callback");
			facebookInformation.StartCoroutine(facebookInformation.DisplayLeaderBoard());
		}
	}
	
	void TryAgain()
	{
		loadingSprite.SetActive(true);
		StartCoroutine(CheckInternetConnection());
	}
	
	[MonoPInvokeCallback(typeof(Action))]
	public void FacebookLogInCallBack(bool success, Error error, string itemID, Actions action)
	{
		if(success)
		{
			leaderBoardHUD.SetActive(true);
			logInHUD.SetActive(false);
			facebookInformation.DisplayFacebookFriends("GameOver LogIn Callback1");
			facebookInformation.StartCoroutine(facebookInformation.DisplayLeaderBoard());
		}
	}
	
	IEnumerator CheckInternetConnection()
    {
		 yield return new WaitForSeconds(1f);   
		
		// A GetServerTime result of -1 counts as offline, the same test PlayerOnlineInformation
		// uses. A reply sets the shared online flag true for other screens; without one only the
		// loading sprite is hidden.
		if(Core.GetServerTime() != -1)
		{
			playerOnlineInformation.IsPlayerOnline = true;
			if(!currentUser.UserIsRegisteredFacebook)
			{
				User.FacebookLogin(FacebookLogInCallBack);
			}
			else if(currentUser.UserIsRegisteredFacebook)
			{
				logInHUD.SetActive(false);
				leaderBoardHUD.SetActive(true);
				
				facebookInformation.DisplayFacebookFriends("Game Over Try Gain Checek For Interner");
				facebookInformation.StartCoroutine(facebookInformation.DisplayLeaderBoard());
			}
		}
		
		loadingSprite.SetActive(false);
    }
}
