/*
 * Initializes the ad and Welderex SDKs at startup, then loads the storyboard scene once Welderex
 * reports success. On failure it shows the offline label and quits four seconds later. It also
 * pauses the Welderex session when the app is paused and ends it when the app quits.
 */
using UnityEngine;
using System.Collections;

public class WelderexHandle : MonoBehaviour
{
	public GameObject internetOffLabel;

	static WelderexHandle instance = null;	
	
	// Use this for initialization
	void Start ()
	{
		AppLovin.InitializeSdk();
		
		PlayerPrefs.SetInt("ShowAdd",0);
		// The static callback reaches this component through instance, so this must be set before
		// init starts.
		instance = this;
		StartCoroutine(Welderex.Manager.initWelderex(WelderexInitFinishCallback));
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	[MonoPInvokeCallback(typeof(Welderex.Manager.CallbackInitialize))]
	public static void WelderexInitFinishCallback(bool success, Welderex.Error error)
	{
		if(success)
		{
			Application.LoadLevel("storyboard");
		}
		else
		{
			instance.internetOffLabel.SetActive(true);
			instance.StartCoroutine(instance.QuitGame());
		}
	}
	
	void OnApplicationPause (bool pause)
	{
		if(pause == true)
		{
			Welderex.Session.SessionPause();
		}
	}
	
	void OnApplicationQuit()
	{
		Welderex.Session.SessionEnd();
	}
	
	IEnumerator QuitGame()
	{
		yield return new WaitForSeconds(4);
		Application.Quit();
	}
	
	IEnumerator firstSceneDelay()
	{
		yield return new WaitForSeconds(3);
		NGUIDebug.Log("Scene 0 loaded.....");
		StartCoroutine(Welderex.Manager.initWelderex(WelderexInitFinishCallback));
	}
}
