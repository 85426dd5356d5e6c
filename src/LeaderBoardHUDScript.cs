/*
 * Runs the leaderboard screen with a friends tab and a global tab. Each enable refreshes component
 * references and opens the friends tab: the online board if the player is online and registered
 * with Facebook, otherwise the login panel. Tab buttons and the login and retry handlers switch
 * among three panels (friends board, login panel, global board) and set the tab sprites.
 * loginAttempted decides whether the login panel shows the login image or a reconnect image.
 * Escape returns to the menu.
 */
using UnityEngine;
using System.Collections;
using Welderex;

public class LeaderBoardHUDScript : MonoBehaviour {
	
	public GameObject loadingSprite;
	public GameObject _facebookLeaderBoardHUD;
	public GameObject _centerLogInHUD;
	public GameObject _globalHUD;
	public GameObject facebookButton;
	public GameObject globalscoreButton;
	
	Welderex.User currentUser;
	
	UISlicedSprite facebook_sprite;
	UISlicedSprite globalscore_sprite;
	
	FacebookManagement facebookInformation;
	PlayerOnlineInformation playerOnlineInformation;
	
	LeaderBoardManagement leaderBoardManagement;
	
	Highscore highScoreInformation;
	
	public GameObject facebookIcon;
	public GameObject challengeText;
	
	public GameObject globalIcon;
	public GameObject globalChallengeText;
	
	/// <summary>
	/// Set in Start; the static login callback reaches this component only through it.
	/// </summary>
	static LeaderBoardHUDScript  instance;
	
	public GameObject logInImage;
	public GameObject tryToReconnectImage;
	public GameObject tryToReconnectGBL;
	
	/// <summary>
	/// Only ever set to true in this class, so once any login attempt happens, later friends login
	/// panels show the reconnect image.
	/// </summary>
	bool loginAttempted;
	
	public GameObject LeaderBoardHUD;
	public GameObject MenuScreenHUD;
	
	Vector3 fbBoardPos;
	Vector3 gbBoardPos;
	
	void Start()
	{
		fbBoardPos = _facebookLeaderBoardHUD.transform.position;
		gbBoardPos = _globalHUD.transform.position;
		
		instance = this;
		
		leaderBoardManagement = GetComponent<LeaderBoardManagement>();
	}
	
	void Update()
	{
		// GetKey is true on every frame the key is held, so each held frame repeats the switch and
		// the analytics end call.
		if(Input.GetKey("escape"))
		{
			MenuScreenHUD.SetActive(true);
			LeaderBoardHUD.SetActive(false);
			
			FlurryAndroid.endTimedEvent("leaderboard_screenclick");
		}
	}
	
	void OnEnable()
	{
		FlurryAndroid.onPageView();
		
		highScoreInformation = GameObject.Find("WelderexManagement").GetComponent<Highscore>();
		
		playerOnlineInformation = GameObject.Find("WelderexStore").GetComponent<PlayerOnlineInformation>();
		
		currentUser = GameObject.Find("WelderexManagement").GetComponent<StoreManagement>().CurrentUser;
	
		facebookInformation = GameObject.Find("WelderexManagement").GetComponent<FacebookManagement>();
		
		facebook_sprite = facebookButton.transform.FindChild("Background").gameObject.GetComponent<UISlicedSprite>();
		globalscore_sprite = globalscoreButton.transform.FindChild("Background").gameObject.GetComponent<UISlicedSprite>();
		ManageCenterLeaderBoard();
	}
	
	void ManageCenterLeaderBoard()
	{
		if(playerOnlineInformation.IsPlayerOnline)
		{
			if(currentUser.UserIsRegisteredFacebook)
			{
				FacebookLeaderBoardOnline();
			}
			else if(!currentUser.UserIsRegisteredFacebook)
			{
				CenterHudOfflineFb();
			}
		}
		else if(!playerOnlineInformation.IsPlayerOnline)
		{
			CenterHudOfflineFb();
		}
	}
	
	/// <summary>
	/// Offline, the attempt is recorded before the panel is drawn so the reconnect image appears.
	/// </summary>
	void FBLogIn() // Try to Connect 
	{
		FlurryAndroid.logEvent("FbLoginButtonClick");
		
		if(playerOnlineInformation.IsPlayerOnline)
		{
			if(currentUser.UserIsRegisteredFacebook)
			{
				FacebookLeaderBoardOnline();
			}
			else if(!currentUser.UserIsRegisteredFacebook)
			{
				User.FacebookLogin(FacebookLogInCallBack);
				// Set after the login call starts, so a failure callback already sees loginAttempted
				// true and shows the reconnect image.
				loginAttempted = true;
			}
		}
		else if(!playerOnlineInformation.IsPlayerOnline)
		{
			loginAttempted = true;
			CenterHudOfflineFb();
		}
	}
	
	[MonoPInvokeCallback(typeof(Action))]
	public static void FacebookLogInCallBack(bool success, Error error, string itemID, Actions action)
	{
		if(success)
		{
			instance.highScoreInformation.PlayerFacebookName = instance.currentUser.UserFirstName + " " + instance.currentUser.UserLastName;
			PlayerPrefs.SetString("UserName", instance.highScoreInformation.PlayerFacebookName);
			instance.facebookInformation.DisplayFacebookFriends("LeaderBoard Facebook LogIn CallBacl");
			instance.FacebookLeaderBoardOnline();
		}
		else
		{
			instance.CenterHudOfflineFb();
		}
	}
	
	void TryAgain()
	{
		loadingSprite.SetActive(true);
		StartCoroutine(CheckInternetConnection());
	}
	
	void TryAgainGBL()
	{
		loadingSprite.SetActive(true);
		StartCoroutine(CheckInternetConnectionForGlobal());
	}
	
	/// <summary>
	/// After a one-second wait the server is tested again; only a reply opens the global board,
	/// otherwise the current panel stays.
	/// </summary>
	IEnumerator CheckInternetConnectionForGlobal()
    {
		 yield return new WaitForSeconds(1f);   
		
		if(Core.GetServerTime() != -1)
		{
			playerOnlineInformation.IsPlayerOnline = true;
			GlobalLeaderBoardOnline();
		}
		
		loadingSprite.SetActive(false);
    }
	
	[MonoPInvokeCallback(typeof(Action))]
	public void FacebookLogInCallBack2(bool success, Error error, string itemID, Actions action)
	{
		if(success)
		{
			_facebookLeaderBoardHUD.SetActive(true);
			_centerLogInHUD.SetActive(false);
			
			facebookInformation.DisplayFacebookFriends("LeaderBoard Facebook LogIn Call Back 2");
			facebookInformation.StartCoroutine(facebookInformation.PostFriendsScore());
		}
	}
	
	/// <summary>
	/// When the server answers, a Facebook login starts without checking registration; its result
	/// goes to FacebookLogInCallBack2, which shows the friends board without changing the tab
	/// sprites.
	/// </summary>
	IEnumerator CheckInternetConnection()
    {
		 yield return new WaitForSeconds(1f);   
		
		if(Core.GetServerTime() != -1)
		{
			playerOnlineInformation.IsPlayerOnline = true;
			User.FacebookLogin(FacebookLogInCallBack2);
		}
		
		loadingSprite.SetActive(false);
    }
	
	void FacebookLeaderBoardOnline()
	{	
		// A search starts only when no friends are loaded. PostFriendsScore starts either way and
		// waits for a non-empty ranked list; it runs on FacebookManagement, so it outlives this
		// screen.
		if(facebookInformation.FbFriends.Count == 0)
		{
			facebookInformation.FbFriends.Clear();
			facebookInformation.DisplayFacebookFriends("FacebookLeaderBoardOnline");
		}
		
		facebook_sprite.spriteName = "friends_pressed";
		globalscore_sprite.spriteName = "global";
		
		_facebookLeaderBoardHUD.SetActive(true);
		_centerLogInHUD.SetActive(false);
		_globalHUD.SetActive(false);
		
		facebookInformation.StartCoroutine(facebookInformation.PostFriendsScore());
	}
	
	/// <summary>
	/// Shows the login panel with the friends icon and text; image states change only after a login
	/// attempt and are otherwise left as they were.
	/// </summary>
	void FacebookLeaderBoardLogOut()
	{
		facebook_sprite.spriteName = "friends_pressed";
		globalscore_sprite.spriteName = "global";
		
		_facebookLeaderBoardHUD.SetActive(false);
		_centerLogInHUD.SetActive(true);
		
		facebookIcon.SetActive(true);
		challengeText.SetActive(true);
		
		if(loginAttempted)
		{
		tryToReconnectImage.SetActive(true);
		logInImage.SetActive(false);
		tryToReconnectGBL.SetActive(false);
		}
	}
	
	void GlobalLeaderBoardOnline()
	{
		globalscore_sprite.spriteName = "globalpressed";
		facebook_sprite.spriteName = "friends_normal";
		
		_facebookLeaderBoardHUD.SetActive(false);
		_centerLogInHUD.SetActive(false);
		_globalHUD.SetActive(true);
		
		// Global scores are requested through Highscore each time this tab opens.
		highScoreInformation.GetScoreResult();
	}
	
	/// <summary>
	/// Offline global panel: shows the global icon and text with the global retry image, and hides
	/// the Facebook icon and text.
	/// </summary>
	void CenterHUDOfflineGlobal()
	{
		globalscore_sprite.spriteName = "globalpressed";
		facebook_sprite.spriteName = "friends_normal";
		
		_centerLogInHUD.SetActive(true);
		_facebookLeaderBoardHUD.SetActive(false);
		_globalHUD.SetActive(false);
		
		globalIcon.SetActive(true);
		globalChallengeText.SetActive(true);
		
		logInImage.SetActive(false);
		
		// The global retry button is shown, whether or not a login was attempted.
		if(loginAttempted)
		{
		logInImage.SetActive(false);
		tryToReconnectImage.SetActive(false);
		tryToReconnectGBL.SetActive(true);
		}
		else
		{
			logInImage.SetActive(false);
			tryToReconnectImage.SetActive(false);
			tryToReconnectGBL.SetActive(true);
		}
		
		
		facebookIcon.SetActive(false);
		challengeText.SetActive(false);
	}
	
	/// <summary>
	/// Friends login panel: the login image before any attempt, the reconnect image after one; the
	/// global icon and text are hidden.
	/// </summary>
	void CenterHudOfflineFb()
	{
		facebook_sprite.spriteName = "friends_pressed";
		globalscore_sprite.spriteName = "global";
		
		_centerLogInHUD.SetActive(true);
		_facebookLeaderBoardHUD.SetActive(false);
		_globalHUD.SetActive(false);
		
		if(loginAttempted)
		{
			logInImage.SetActive(false);
			tryToReconnectImage.SetActive(true);
			tryToReconnectGBL.SetActive(false);
		}
		else
		{
			logInImage.SetActive(true);
			tryToReconnectImage.SetActive(false);
			tryToReconnectGBL.SetActive(false);
		}
		
		
		facebookIcon.SetActive(true);
		challengeText.SetActive(true);
		
		globalIcon.SetActive(false);
		globalChallengeText.SetActive(false);
	}
	
	/// <summary>
	/// The loading sprite is hidden on every tab switch, including while a retry is still waiting.
	/// </summary>
	void ActionGlobalLeaderBoard()
	{
		FlurryAndroid.logEvent("GlobalScoreButtonClick");
		
		loadingSprite.SetActive(false);
		
		if(playerOnlineInformation.IsPlayerOnline)
		{
			GlobalLeaderBoardOnline();
		}
		else if(!playerOnlineInformation.IsPlayerOnline)
		{
			CenterHUDOfflineGlobal();
		}
	}
	
	void ActionFacebookLeaderBoard()
	{
		FlurryAndroid.logEvent("FriendsFaceBookButtonClick");
		
		loadingSprite.SetActive(false);
		if(playerOnlineInformation.IsPlayerOnline)
		{
			if(currentUser.UserIsRegisteredFacebook)
			{
				FacebookLeaderBoardOnline();
			}
			else if(!currentUser.UserIsRegisteredFacebook)
			{
				CenterHudOfflineFb();
			}
		}
		else if(!playerOnlineInformation.IsPlayerOnline)
		{
			CenterHudOfflineFb();
		}
	}
}
