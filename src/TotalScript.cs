/*
 * Loads the GameOver scene on request. On Android, quits while Escape is held, and logs every
 * frame.
 */
using UnityEngine;

public class TotalScript : MonoBehaviour 
{
    public GameObject load;

	public void loadMethod()
	{
	Application.LoadLevel("GameOver");
	}
	
	void Update () 
	{
		Debug.Log("update");
		 if (Application.platform == RuntimePlatform.Android &&Input.GetKey(KeyCode.Escape))
      {
            Application.Quit();
   	  }
	}
	
	
}
