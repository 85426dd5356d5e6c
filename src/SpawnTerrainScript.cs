/*
 * While the game is in GameStart and the watched CubicalScript reports it became visible, Update
 * places the next terrain segment and then clears that flag, so one segment is made each time the
 * flag is raised. The pattern comes from PowerUpManager.UpdatedVal. CreateTerrains writes the next
 * value back, giving the cycle 0 to 1 or 2, 1 to 2, 2 to 3, and 3 to 0. Segments, coin patterns
 * and power-ups are pooled objects from AllArrayHolderScript, moved to offsets from this object's
 * position and given its z and rotation.
 */
using UnityEngine;

public class SpawnTerrainScript : MonoBehaviour {
	
	
	GameState gameStateScript;
	Transform myTerrain;
	
	bool speedTestBool;
	
	GameObject newCreatedTerrain;
	
	public Transform[] ObstaclePos = new Transform[4];
	public CubicalScript cubical;
	GameObject gameManager;
	GameObject MyPlayer;
	int terrainPatVal;
	int powerVal;
	
	public float terrainagap;
	
	bool createNew = true;
	
	PowerUpManager gameManagerPower;
	
	GameObject ForCoinPosCheck;
	
	bool ForSlopeCoin;
	bool Baricadetest;
	
	 AllArrayHolderScript allArrayHolderScriptReff;
	 GameObject currentPower;
	int coinPatVal;
	
	PowerUpManager powerupManager;
	int ForTestCoinPos;
	
	void Start () 
	{
	
		gameManager = GameObject.Find("GameManager");
		gameStateScript = (GameState)gameManager.GetComponent(typeof(GameState));
		powerupManager = (PowerUpManager)gameManager.GetComponent(typeof(PowerUpManager));
		allArrayHolderScriptReff =(AllArrayHolderScript)gameManager.GetComponent(typeof(AllArrayHolderScript));
		
		MyPlayer = GameObject.Find("PlayerGB");
		gameManagerPower = (PowerUpManager)gameManager.GetComponent(typeof(PowerUpManager));
	}
	
	void Update () 
	{
		if(gameStateScript.gameStateObj == GameState.GameStateEnum.GameStart &&  cubical.CreateNewTerrain)
		{
			terrainPatVal = gameManagerPower.UpdatedVal;
			powerVal = gameManagerPower.UpdatedValPower;
			terrainagap = gameManagerPower.TerrainGap;
			switch(terrainPatVal)
			{
			case 0:
				// Integer Random.Range excludes its maximum, so rand is 0 or 1 and exactly one
				// call below runs.
				int rand = Random.Range(0,2);
				ForSlopeCoin = true;
				Baricadetest = false;
				
				if(rand == 0)
				{
					// Both choices use segment 0 and coin pattern 6; they differ only in the next
					// case, 1 or 2.
					CreateTerrains(0,1,6, transform.position.x, transform.position.y,  49f,-7f,14f,10f,-17f,32f);
					
				}
				if(rand == 1)
				{
					CreateTerrains(0,2,6,transform.position.x, transform.position.y,49f,-7f,14f,10f,-17f,32f);
				}
				break;
			case 1:
				ForSlopeCoin = false;
				Baricadetest = false;
				// Integer draw from 0 to 5.
				coinPatVal = Random.Range(0,6);
				// The gap pushes the segment further back along x; a gap of 5 places it at x − 25.
				CreateTerrains(1,2,coinPatVal,transform.position.x,transform.position.y,-20f - terrainagap,0f,14f,-8f,53f,23f);
				break;
			case 2:
				ForSlopeCoin = false;
				Baricadetest = false;
				coinPatVal = Random.Range(0,6);
				CreateTerrains(2,3,coinPatVal,transform.position.x,transform.position.y,-8f - terrainagap,0f,-70f,-8f,35f,27f);
				break;
			case 3:
				 ForSlopeCoin = true;
				Baricadetest = true;
			
				// Case 3 uses coin pattern 7 and sends the cycle back to 0.
				CreateTerrains(3,0,7, transform.position.x, transform.position.y,-15f,-13f,-20f,-3f,0f,43f);
				break;
			}
			
			cubical.CreateNewTerrain = false;
		}
	}
	
	
	
	/// <summary>
	/// Each offset is added to TerrainX or TerrainY for its object; the coin pattern and segment
	/// keep this object's z, and the power-up sits 3.6 units beyond it.
	/// </summary>
	void CreateTerrains(int TerrainPatVal,int switchCaseVal,int CoinPat, float TerrainX, float TerrainY , float addOnTerrainX, float addOnTerrainY, float addOnPowerX, float addOnPowerY, float addOnCoinX, float addOnCoinY)
	{
		ForTestCoinPos = TerrainPatVal;
		allArrayHolderScriptReff.PlatFromValuel = TerrainPatVal;
	// The pool holds one object per index, so reusing an index moves that same segment rather than
	// making a copy.
	newCreatedTerrain = allArrayHolderScriptReff.TerrainPat[TerrainPatVal];
	newCreatedTerrain.transform.position = new Vector3((TerrainX+addOnTerrainX),(TerrainY+addOnTerrainY),transform.position.z);
	newCreatedTerrain.transform.rotation =  transform.rotation;
	// Activated once in place, so what its pieces place on enable lands on the new segment.
	newCreatedTerrain.SetActiveRecursively(true);
	ForCoinPosCheck = newCreatedTerrain.transform.FindChild("ForCoinPos").gameObject;
	// Coin patterns are placed only in cases 0 and 3, which set ForSlopeCoin.
	if(ForSlopeCoin)
	{
		allArrayHolderScriptReff.Patrns[CoinPat].SetActiveRecursively(true);
		allArrayHolderScriptReff.Patrns[CoinPat].transform.position =  new Vector3((TerrainX+addOnCoinX),(TerrainY+addOnCoinY),transform.position.z);
		allArrayHolderScriptReff.Patrns[CoinPat].transform.rotation = transform.rotation;
	}
	
	// With a threshold of 20 and a range of 5 to 10, the first segment made after 20 s gets a
	// power-up and the threshold moves to between 25 and 30.
	if(Time.timeSinceLevelLoad > gameManagerPower.TestValForPowerUp)
	{
		gameManagerPower.TestValForPowerUp = gameManagerPower.TestValForPowerUp + Random.Range(gameManagerPower.MinPowerRane, gameManagerPower.MaxPowerRange);
	currentPower = allArrayHolderScriptReff.SelectPowerUp();
	   currentPower.SetActiveRecursively(true);
	   currentPower.transform.position = new Vector3((TerrainX+addOnPowerX),(TerrainY+addOnPowerY),transform.position.z + 3.6f);
	   
	   // Jumbo coins are turned −90° about x; other power-ups copy this object's rotation.
	   if(currentPower.tag.Equals("jumboCoin"))
	   {
		  currentPower.transform.rotation = Quaternion.Euler(-90, 0 ,0); 
	   }
	   else
	   {
    	  currentPower.transform.rotation =  transform.rotation;
	   }
	}
	
	// Writing the next case into UpdatedVal is what moves the cycle on at the next trigger.
	terrainPatVal = switchCaseVal;
	gameManagerPower.UpdatedVal = terrainPatVal;
	}
	
	/// <summary>
	/// Keeps drawing indices 0 to 5 until one names an inactive pattern, then returns that pattern.
	/// </summary>
	GameObject SelectRandomPattern()
	{
		int randVal =  Random.Range(0,6);
		while(allArrayHolderScriptReff.Patrns[randVal].active)
		{
			randVal =  Random.Range(0,6);
		}
		return allArrayHolderScriptReff.Patrns[randVal];
	}
	
	
}
