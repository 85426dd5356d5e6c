/*
 * Chains terrain pieces: the first time a piece is seen after activation it takes the next piece
 * from AllArrayHolderScript and places it near its SpawnPoint child, and on activation it may
 * place one power-up. terrainGenerated limits this to one spawn per activation; OnDisable clears
 * it so a pooled piece spawns again.
 */
using UnityEngine;

public class CreateTerrainScript : MonoBehaviour {
	
	GameObject target;
	AllArrayHolderScript terrainArray;
	Transform spawnPoint;
	PowerUpManager gameManagerPower;
	public GameObject[] coinSpawnPoint;
	
	private bool terrainGenerated;
	
	// Use this for initialization
	void Start () 
	{
		terrainArray = GameObject.Find("GameManager").GetComponent<AllArrayHolderScript>();
		spawnPoint = transform.FindChild("SpawnPoint");
		
		gameManagerPower = GameObject.Find("GameManager").GetComponent<PowerUpManager>();
	}
	
	

	void OnBecameVisible () {
		
		if(!terrainGenerated)
		{
		target = terrainArray.SelectTerrain();
		target.transform.position = spawnPoint.transform.position;
		// Offsets the piece 12 to 14 units left and up to 10 units up or down, with z forced to 0.
		target.transform.position=new Vector3(target.transform.position.x - Random.Range(12f,14f),target.transform.position.y + Random.Range(-10.0f,10.0f),0.0f);
		
		// A SlopeWithLargeNewGo right after SlopeWithLargeNewInverseGo goes exactly on the spawn
		// point, and this piece's BoostTrigerGo is disabled.
		if(terrainArray.PreviousTerrain.Equals("SlopeWithLargeNewInverseGo"))
		{
		if( target.name.Equals("SlopeWithLargeNewGo"))
		{
			transform.FindChild("BoostTrigerGo").gameObject.active=false;
				target.transform.position = spawnPoint.transform.position;
		}
		}
		target.SetActiveRecursively(true);
		terrainGenerated = true;
	
		}
	}

	void OnEnable()
	{
		// Fetched here as well because OnEnable runs before Start on first activation.
		terrainArray = GameObject.Find("GameManager").GetComponent<AllArrayHolderScript>();
		gameManagerPower = GameObject.Find("GameManager").GetComponent<PowerUpManager>();
		if(gameManagerPower.generatePower == true)
		{
		
		GameObject powerObj = terrainArray.SelectPowerUp();
		GameObject powerPatten = coinSpawnPoint[Random.Range(0,3)];
		powerObj.transform.position = coinSpawnPoint[Random.Range(0,3)].transform.position;
			if(powerObj.name.Equals("CoinBag"))
			{
				powerObj.transform.position = new Vector3(powerObj.transform.position.x,powerObj.transform.position.y+12,powerObj.transform.position.z);
			}
		powerObj.SetActiveRecursively(true);
		
		gameManagerPower.generatePower = false;
		}
		
		
	}
	
	void OnDisable()
	{
		terrainGenerated = false;
	}
}
