/*
 * Gathers references for the leaderboard screen. Start looks up the online-status, store,
 * high-score, score and Facebook components by scene object name, finds each tab button's
 * Background sprite and records the two boards' starting positions. Disabling the component hides
 * the loading sprite. FBBoard exposes facebookLeaderBoard, which this class only reads.
 */
using UnityEngine;
using Welderex;

public class LeaderBoardManagement : MonoBehaviour {
	
	public GameObject loadingSprite;
	
	public GameObject centerHUD;
	public GameObject facebookLeaderBoardHUD;
	public GameObject facebookButton;
	
	public GameObject globalscoreButton;
	public GameObject globalLeaderBoardHUD;
	
	Highscore highScoreManagement;
	
	StoreManagement storeInformation;
	
	ScoreManager scoreInformation;
	
	Welderex.User currentUser;

	FacebookManagement facebookInformation;
	
	UISlicedSprite facebook_sprite;
	UISlicedSprite globalscore_sprite;
	
	PlayerOnlineInformation playerOnlineInformation;
	
	bool facebookLeaderBoard;
	
	public GameObject facebookIcon;
	public GameObject challengeText;
	
	public GameObject globalIcon;
	public GameObject globalChallengeText;
	
	public GameObject logInImage;
	public GameObject tryToReconnectImage;
	
	Vector3 fbPos;
	Vector3 globalPos;
	
	void Start()
	{
		// GameObject.Find returns null when a named object is missing, and the following
		// GetComponent call then throws.
		playerOnlineInformation = GameObject.Find("WelderexStore").GetComponent<PlayerOnlineInformation>();
		
		facebook_sprite = facebookButton.transform.FindChild("Background").gameObject.GetComponent<UISlicedSprite>();
		globalscore_sprite = globalscoreButton.transform.FindChild("Background").gameObject.GetComponent<UISlicedSprite>();
		
		currentUser = GameObject.Find("WelderexManagement").GetComponent<StoreManagement>().CurrentUser;
		
		highScoreManagement = GameObject.Find("WelderexManagement").GetComponent<Highscore>();
		
		scoreInformation = GameObject.Find("GameManager").GetComponent<ScoreManager>();
		
		storeInformation = GameObject.Find("WelderexManagement").GetComponent<StoreManagement>();
		
		currentUser = storeInformation.CurrentUser;
		
		facebookInformation = GameObject.Find("WelderexManagement").GetComponent<FacebookManagement>();
		
		fbPos = facebookLeaderBoardHUD.transform.position;
		
		globalPos = globalLeaderBoardHUD.transform.position;
	}
	
	
	
	/// <summary>
	/// LeaderBoardHUDScript fetches this component from its own object in its Start.
	/// </summary>
	void OnDisable()
	{
		loadingSprite.SetActive(false);
	}
	
	public bool FBBoard
	{
		get{
			return facebookLeaderBoard;
		}
	}
}
