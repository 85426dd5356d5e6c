/*
 * Records at start whether the server answered (GetServerTime not -1), sets PlayerPrefs Online to
 * checked, and resets it to no on quit; other screens can overwrite the flag.
 */
using UnityEngine;
using Welderex;

public class PlayerOnlineInformation : MonoBehaviour {

	bool isPlayerOnline;
	
	void Start () 
	{
		if(Core.GetServerTime() == -1)
		{
			isPlayerOnline = false;
		}
		else if(Core.GetServerTime() != -1)
		{
			isPlayerOnline = true;
		}

		PlayerPrefs.SetString("Online", "checked");
	}
	
	public bool IsPlayerOnline
	{
		get
		{
			return isPlayerOnline;
		}
		set
		{
			isPlayerOnline = value;
		}
	}
	
	void OnApplicationQuit()
	{
		PlayerPrefs.SetString("Online", "no");
	}
}
