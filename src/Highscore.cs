using UnityEngine;
using System;
using Welderex;

/// <summary>
/// Global leaderboard: fills the global board's rows from the leaderboard's entries, best first, and
/// puts the player's best on it as the player's one entry, whose ID is remembered in PlayerPrefs.
/// </summary>
public class Highscore : MonoBehaviour
{
	public UILabel[] names;
	public UILabel[] scores;
	
	string playerFacebookName;
	StoreManagement storeInformation;
	static Highscore instance;
	
	// Kept in fields so the callbacks that the native side holds stay alive until they are called.
	static readonly LeadersBoard.GetLeadersBoardArrayFinished scoreResultCallback = HandleScoreResult;
	static readonly LeadersBoard.GetLeadersBoardFinished getEntryCallback = HandleGetEntry;
	
	void Start()
	{
		// Static callbacks reach this component through instance.
		instance = this;
		storeInformation = GetComponent<StoreManagement>();
		playerFacebookName = PlayerPrefs.GetString("UserName");
	}
	
	public string PlayerFacebookName
	{
		get{
			return playerFacebookName;
		}
		set{
			playerFacebookName = value;
		}
	}
	
	public void GetScoreResult()
	{
		LeadersBoard.GetArrayWithQuery(new Query(), QueryKind.Remote, scoreResultCallback);
	}
	
	[MonoPInvokeCallback(typeof(LeadersBoard.GetLeadersBoardArrayFinished))]
	static void HandleScoreResult(bool success, Error error, LeadersBoard.LeadersBoardArray leadersBoardArray)
	{
		if(success)
		{
			LeadersBoard[] entries = LeadersBoard.GetLeadersBoardArray(leadersBoardArray);
			// Sorts descending by score, so row 0 shows the best player.
			Array.Sort(entries, delegate(LeadersBoard x, LeadersBoard y)
			           {
							return y.LeadersBoardScore.CompareTo(x.LeadersBoardScore);
						});
			
			for(int i = 0; i < instance.names.Length; ++i)
			{
				if(i < entries.Length)
				{
					User user = entries[i].LeadersBoardForeignKey;
					instance.names[i].text = (user.UserFirstName + " " + user.UserLastName).Trim();
					instance.scores[i].text = entries[i].LeadersBoardScore.ToString();
				}
				else
				{
					instance.names[i].text = "";
					instance.scores[i].text = "";
				}
			}
		}
		else
		{
			Debug.Log("Global leaderboard error " + error.Id + "-" + error.Message);
		}
	}
	
	public void PostScoreLoggedInToFacebook()
	{
		PostScore();
	}
	
	public void PostScoreToFacebook()
	{
		PostScore();
	}
	
	/// <summary>
	/// Updates the player's entry when one was saved before, so the player never has two.
	/// </summary>
	void PostScore()
	{
		string leadersBoardID = PlayerPrefs.GetString("LeadersBoardID");
		
		if(leadersBoardID.Equals(""))
		{
			SaveEntry(new LeadersBoard());
		}
		else
		{
			LeadersBoard.GetById(leadersBoardID, QueryKind.Remote, getEntryCallback);
		}
	}
	
	[MonoPInvokeCallback(typeof(LeadersBoard.GetLeadersBoardFinished))]
	static void HandleGetEntry(bool success, Error error, IntPtr leadersBoardPtr)
	{
		// An entry that the server no longer has is saved anew; offline the save fails as well.
		instance.SaveEntry(success ? new LeadersBoard(leadersBoardPtr) : new LeadersBoard());
	}
	
	void SaveEntry(LeadersBoard entry)
	{
		entry.LeadersBoardScore = storeInformation.ScoreToBeSubmitted;
		entry.LeadersBoardForeignKey = storeInformation.CurrentUser;
		entry.Save(HandleSaveEntry);
	}
	
	[MonoPInvokeCallback(typeof(Welderex.Action))]
	static void HandleSaveEntry(bool success, Error error, string itemID, Actions action)
	{
		if(success)
		{
			PlayerPrefs.SetString("LeadersBoardID", itemID);
		}
	}
}
