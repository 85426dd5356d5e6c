using UnityEngine;

public class SkyBG : MonoBehaviour {

	
	public Texture[] SkyBg=new Texture[2];
	private GameObject gameManager;
	
	// Use this for initialization
	void Start () {
		gameManager =GameObject.Find("GameManager");
	}
	
	// Update is called once per frame
	void Update () {
		if(gameManager.GetComponent<GameState>().BGChnger == true){
			// Clears the flag before swapping, so each request changes the texture once.
			gameManager.GetComponent<GameState>().BGChnger=false;
			gameObject.transform.renderer.material.mainTexture=SkyBg[0];				
			}
	}
}
