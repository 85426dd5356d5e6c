/*
 * Builds and shows a friends leaderboard from Facebook friends who also have a User account here.
 * DisplayFacebookFriends asks User for the friend list, and the static callback reaches this
 * component through instance to start buildFriendArray. That copies User.FBFriends into fbFriends,
 * then FBFriendsOnWelderex keeps friends with a UserObj, adds the current user and sorts by score.
 * DisplayLeaderBoard and PostFriendsScore poll until that ranked list is non-empty, then fill a
 * window of rows with name, score and picture. Pictures arrive one at a time through FileCache,
 * handed over in the shared imageData field by HandleImageData.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using Welderex;

public class FacebookManagement : MonoBehaviour
{
	
	public GameObject loadingSprite;

	
	/// <summary>
	/// Replaced by buildFriendArray after each successful search and exposed through FbFriends,
	/// whose Count callers check to decide whether to start a search.
	/// </summary>
	List<User.FBFriend> fbFriends;
	/// <summary>
	/// Friends with a UserObj plus the current user, ranked by score from high to low; both display
	/// coroutines wait until it holds at least one entry.
	/// </summary>
	List<User> fbFriendsOnWelderex;
	/// <summary>
	/// Set in Start; the static native callbacks reach this component only through it, so they need
	/// Start to have run.
	/// </summary>
	static FacebookManagement instance;
	User currentUser;
	int friendsCount;
	
	Highscore highScore;
	string hudMessage;
	
	public UILabel[] names;
	public UILabel[] scores;
	public UITexture[] images;
	
	public GameObject centerLeaderBoardHUD;
	public GameObject centerHUD;
	public GameObject gameOverLeaderBoardHUD;
	public GameObject gameOverCenterHUD;

	PlayerOnlineInformation playerOnlineInformation;
	
	public GameObject gameOverTryAgainImage;
	public GameObject gameOverLogInImage;
	
	public GameObject centerTryAgainImage;
	public GameObject centerLogInImage;
	
	public UILabel[] names1;
	public UILabel[] scores1;
	public UITexture[] images1;
	
	/// <summary>
	/// Write cursors into the label and texture arrays, reset to 0 at the start of each display
	/// pass.
	/// </summary>
	int nameIndex = 0;
	int scoreIndex = 0;
	int imageIndex = 0;
	int friendImageIndex = 0;
	
	/// <summary>
	/// Reused across passes; LoadImage replaces each texture's contents and size, so the 100x100
	/// set in Start is only a starting size.
	/// </summary>
	Texture2D[] friendsImage = new Texture2D[10];
	/// <summary>
	/// Null means a fetch is pending; any array, even an empty one, means the current fetch
	/// finished.
	/// </summary>
	byte[] imageData;
	
	/// <summary>
	/// Guards against a second friend search starting while one is in flight; cleared at the end of
	/// FBFriendsOnWelderex, or when the search fails.
	/// </summary>
	bool searching = false;
	
	/// <summary>
	/// On platforms other than Android and iPhone, playerOnlineInformation stays null and no search
	/// starts here.
	/// </summary>
	void Start()
	{	
		instance = this;
		
		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		{
			playerOnlineInformation = GameObject.Find("WelderexStore").GetComponent<PlayerOnlineInformation>();
		}
			
		highScore = GameObject.Find("WelderexManagement").GetComponent<Highscore>();
		
		fbFriends = new List<User.FBFriend>();
		fbFriendsOnWelderex = new List<User>();
		
		for(int i = 0; i < friendsImage.Length; ++i)
		{
			friendsImage[i] = new Texture2D(100, 100);
		}
		
		currentUser = GameObject.Find("WelderexManagement").GetComponent<StoreManagement>().CurrentUser;
		
		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer )
		{
			if( playerOnlineInformation.IsPlayerOnline && currentUser.UserIsRegisteredFacebook)
			{
				DisplayFacebookFriends("FacebookManagement Start");
				
				highScore.PlayerFacebookName = currentUser.UserFirstName + " " +  currentUser.UserLastName;
				
				PlayerPrefs.SetString("UserName", highScore.PlayerFacebookName);
			}
		}
	}
	
	void Update()
	{
		
	}
	
	public void DisplayFacebookFriends(string caller)
	{
		if(!searching)
		{
			searching = true;			
			User.FacebookFindFriends(getFBfriendsCallback);
		}
	}
	
	[MonoPInvokeCallback(typeof(User.FBFriendsAction))]
	public static void getFBfriendsCallback(bool success, Error error, User.FBFriendArray friendsPtrArray, Actions action)
	{
		if(success)
		{
			instance.StartCoroutine( instance.buildFriendArray(friendsPtrArray) );
		}
		else
		{
			instance.searching = false;
		}
	}
	
	/// <summary>
	/// Waits for User to finish reading the native friend array before copying User.FBFriends;
	/// searching stays set until the filtering step ends.
	/// </summary>
	public IEnumerator buildFriendArray(User.FBFriendArray fbFriendArray)
	{
			yield return instance.StartCoroutine(User.GetFacebookFriendsIEnumerator(fbFriendArray));
		
			instance.fbFriends.Clear();
		
			foreach(User.FBFriend friend in User.FBFriends)
			{
				fbFriends.Add(friend);
			}
		
			instance.StartCoroutine(instance.FBFriendsOnWelderex());
	}
	
	public List<User.FBFriend> FbFriends
	{
		get{
			return fbFriends;
		}
	}
	
	public IEnumerator FBFriendsOnWelderex()
	{
		yield return new WaitForSeconds(.2f);
			
		foreach(User.FBFriend fbFriend in fbFriends)
		{
				if(fbFriend.UserObj != null)
				{
						instance.fbFriendsOnWelderex.Add(fbFriend.UserObj);
				}
		}
		
		// Because the current user is always added, a successful search leaves the list non-empty
		// even with no matching friends, which releases the display loops.
		fbFriendsOnWelderex.Add(currentUser);
		
		// Reversed comparison gives descending order, e.g. scores 50, 120, 80 become 120, 80, 50.
		fbFriendsOnWelderex.Sort(delegate(User x, User y)
		                          {
										return y.UserScore.CompareTo(x.UserScore);
									});
		
		searching = false;
	}
	
	/********************************** Display Leaderboard ********************************
    ********************************** Game Over Display Leaderboard ********************************/
	public IEnumerator DisplayLeaderBoard()
	{
		loadingSprite.SetActive(true);
		
		while(fbFriendsOnWelderex.Count < 1)
		yield return new WaitForSeconds(.2f);
		
		nameIndex = 0;
		scoreIndex = 0;
		imageIndex = 0;
		
		int userIndex = fbFriendsOnWelderex.IndexOf(currentUser);
		
		int startIndex = 0;
		int lastIndex = 0;
		
		// A userIndex of -1 also takes this branch. Below tenth place the top nine rows are shown,
		// e.g. count 12 gives rows 0 to 8. From tenth place on it shows userIndex-4 up to
		// userIndex+3: userIndex 15 with count 30 gives rows 11 to 18, and with count 17 it gives
		// rows 11 to 16.
		if(userIndex < 9)
		{
			startIndex = 0;
			
			if(fbFriendsOnWelderex.Count < 9)
			{
				lastIndex = fbFriendsOnWelderex.Count;
			}
			else if(fbFriendsOnWelderex.Count >= 9)
			{
				lastIndex = 9;
			}
		}
		else if(userIndex >= 9)
		{
			startIndex = userIndex - 4;
			lastIndex = Mathf.Min(userIndex + 4, fbFriendsOnWelderex.Count);
		}
		
		for(int i = startIndex; i < lastIndex ; ++i)
		{
			string imageURL = fbFriendsOnWelderex[i].UserImage.ToString();
			
			//Get Image
			StringBuilder sb = new StringBuilder(imageURL);
			
			sb[ imageURL.LastIndexOf('q') ] = 'n';
			
			imageURL = sb.ToString();
			
			FileCache.GetCachedImage(imageURL, HandleImageData);
			
			// Each row waits for its own image callback before the next fetch starts.
			while(imageData == null)
			{
				yield return new WaitForSeconds(.2f);
			}
			
			friendsImage[imageIndex].LoadImage(imageData);
			// The left index is read before the increment, so both sides refer to the same slot.
			images1[imageIndex++].mainTexture = friendsImage[imageIndex - 1];
			// Cleared so the next row's wait loop blocks until its own data arrives.
			imageData = null;
			
			//Get Names
			string name = fbFriendsOnWelderex[i].UserFirstName + " " + fbFriendsOnWelderex[i].UserLastName;
			
				// A name of 14 or more characters keeps its first 14 and gets ".." added; a
				// 15-character name loses its last character.
				if(name.Length >= 14)
				{
					names1[nameIndex++].text = name.Substring(0,14) + "..";
				}
				else
				{
					names1[nameIndex++].text = name;
				}
			
			//Get Scores
			scores1[scoreIndex++].text = fbFriendsOnWelderex[i].UserScore.ToString();	
		}
		
		loadingSprite.SetActive(false);
		
		yield return null;
	}
	
	/// <summary>
	/// Same steps and window rule as DisplayLeaderBoard, but writes the names, scores and images
	/// rows used by the leaderboard screen.
	/// </summary>
	public IEnumerator PostFriendsScore()
	{
		loadingSprite.SetActive(true);
		
		while(fbFriendsOnWelderex.Count < 1)
		yield return new WaitForSeconds(.2f);
		
		nameIndex = 0;
		scoreIndex = 0;
		imageIndex = 0;
		
		int userIndex = fbFriendsOnWelderex.IndexOf(currentUser);
		
		int startIndex = 0;
		int lastIndex = 0;
		
		if(userIndex < 9)
		{
			startIndex = 0;
			
			if(fbFriendsOnWelderex.Count < 9)
			{
				lastIndex = fbFriendsOnWelderex.Count;
			}
			else if(fbFriendsOnWelderex.Count >= 9)
			{
				lastIndex = 9;
			}
		}
		else if(userIndex >= 9)
		{
			startIndex = userIndex - 4;
			lastIndex = Mathf.Min(userIndex + 4, fbFriendsOnWelderex.Count);
		}
		
		for(int i = startIndex; i < lastIndex ; ++i)
		{
				string imageURL = fbFriendsOnWelderex[i].UserImage.ToString();
			
				//Get Image
				StringBuilder sb = new StringBuilder(imageURL);
				
				sb[ imageURL.LastIndexOf('q') ] = 'n';
				
				imageURL = sb.ToString();
				
				FileCache.GetCachedImage(imageURL, HandleImageData);
				
				while(imageData == null)
				{
					yield return new WaitForSeconds(.2f);
				}
				
				friendsImage[imageIndex].LoadImage(imageData);
				images[imageIndex++].mainTexture = friendsImage[imageIndex - 1];
				imageData = null;
				
				//Get Names
				string name = fbFriendsOnWelderex[i].UserFirstName + " " + fbFriendsOnWelderex[i].UserLastName;
				
				if(name.Length >= 14)
				{
					names[nameIndex++].text = name.Substring(0,14) + "..";
				}
				else
				{
					names[nameIndex++].text = name;
				}
				
				//Get Scores
				scores[scoreIndex++].text = fbFriendsOnWelderex[i].UserScore.ToString();	
		}
		
		loadingSprite.SetActive(false);
		
		yield return null;
	}
	
	[MonoPInvokeCallback(typeof(FileCache.GetFileData))]
	static void HandleImageData(bool success, Error error, FileCache.ByteArray data)
	{
		if (success)
		{			
			instance.imageData = FileCache.GetByteArray(data);
		}
		else
		{
			Debug.Log("LiLog_Unity " + DateTime.Now.ToShortTimeString() + ": Get image error " + error.Id + "-" + error.Message);
			instance.imageData = new byte[0];
		}
	}
}
