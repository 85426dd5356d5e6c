/*
 * Animates a pooled coin: it spins during play, is pulled to the player by the magnet power-up and
 * changes texture in jumbo mode. OnEnable clears the flags so a reused coin starts unpulled.
 */
using UnityEngine;

public class CoinMovementScript : MonoBehaviour {
	
	private float StartX;
	GameObject MyPlayer;  
	 PowerUpManager gameManager  ;
	GameState gameManagerState;  
	
	private bool moveCoin;
	private bool coinMoved;
	
	private bool textureChanged=false;
	
	// Use this for initialization
	void Start () {
		StartX = transform.position.x;
	  gameManager = GameObject.Find("GameManager").GetComponent<PowerUpManager>();  
	  gameManagerState = GameObject.Find("GameManager").GetComponent<GameState>(); 
		MyPlayer = GameObject.Find("PlayerGB");
	}
	
	// Update is called once per frame
	void Update () {
		
		if(gameManagerState.gameStateObj == GameState.GameStateEnum.GameStart)
		{
		transform.Rotate(Vector3.up * 80 * Time.deltaTime);  
		
		// A magnet in the main slot pulls only coins that touched the CoinDetector trigger; one in
		// CurrentPower2 pulls all coins. At 70 units per second, a 60 fps frame moves about 1.17
		// units.
		if((gameManager.CurrntPower == PowerUpManager.PowerState.magnet && moveCoin == true) || gameManager.CurrentPower2 == PowerUpManager.PowerState.magnet)
		{
		transform.position = Vector3.MoveTowards(transform.position,new Vector3(MyPlayer.transform.position.x,MyPlayer.transform.position.y + 10, MyPlayer.transform.position.z),70 * Time.deltaTime);
			coinMoved = true;
		}
		
		// Once pulled, the coin keeps homing on 3 units above the player even after the magnet
		// ends.
		if(coinMoved == true)
		{
		transform.position = Vector3.MoveTowards(transform.position,new Vector3(MyPlayer.transform.position.x,MyPlayer.transform.position.y + 3, MyPlayer.transform.position.z),70 * Time.deltaTime);
		}
		}
		
		// Runs in any state: in jumbo mode one of CoinTexture slots 0 to 2 is picked once,
		// otherwise slot 1 is set every frame.
		if(gameManager.jumboActivated && !textureChanged)
		{
			this.gameObject.renderer.material.mainTexture = gameManager.CoinTexture[Random.Range(0,3)];
			textureChanged = true;
		}
		else if(!gameManager.jumboActivated)
		{
			this.gameObject.renderer.material.mainTexture = gameManager.CoinTexture[1];
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.collider.tag.Equals("CoinDetector"))
		{
			moveCoin = true;
		}
	}
	
	void OnEnable()
	{
		moveCoin = false;
		coinMoved = false;
		textureChanged=false;
	}
}
