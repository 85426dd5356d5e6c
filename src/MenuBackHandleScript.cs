/*
 * Shows an AppLovin interstitial on the first menu start after launch, using the ShowAdd
 * preference reset on quit, and lets Escape call Welderex.Manager.Stop only after the menu has
 * been enabled for one second.
 */
using UnityEngine;
using System.Collections;

public class MenuBackHandleScript : MonoBehaviour {
		private bool backValue;
		
		// Use this for initialization
		void Start()
		{			
			if(PlayerPrefs.GetInt ("ShowAdd")==0)
			{			
			AppLovin.ShowInterstitial();
				PlayerPrefs.SetInt("ShowAdd",1);
			}
			
			}
			void OnEnable()

			{

		StartCoroutine ("WaitAndEnableBack");			
			}
			 void OnDisable()

			{
			backValue = false;			
			}
			
			 IEnumerator  WaitAndEnableBack(){
		yield return new WaitForSeconds (1);
		backValue = true;
			}


		void Update()
		{
				if (Input.GetKey("escape")  &&  backValue == true)
				{
					
			Welderex.Manager.Stop();				
				}
		
		}

		void OnApplicationQuit ()
		{
			PlayerPrefs.SetInt("ShowAdd",0);
		}
}
