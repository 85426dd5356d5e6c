/*
 * Hands out pooled objects for the endless level: a random power-up, the next terrain piece and a
 * free coin pattern, each drawn from an inspector-filled array. Terrain and coin picks retry until
 * they hit an inactive entry, which the caller then places and activates. SelectTerrain records
 * the piece it replaces, so PreviousTerrain read right after it names the piece that came before
 * the new one.
 */
using UnityEngine;

public class AllArrayHolderScript : MonoBehaviour {
	
	public int PlatFromValuel;
	public GameObject[] AllObstacle=new GameObject[5];
	public GameObject[] Patrns=new GameObject[6];
	public GameObject[] PowerUp=new GameObject[6];
	public GameObject[] TerrainPat=new GameObject[4];
	
	private int oldPowerIndex;
	private int selectPowerIndex;
	private int oldPowerCount=1;
	
	private string previousTerrain;
	private string currentTerrain = "LargeMeargeWithSpaceGo";
	private bool placePowerBool;
	
	public GameObject SelectPowerUp(){
		// The loop reruns while oldPowerCount is above 2: from 1, a repeat of the last index makes
		// it 2 and is kept, a second repeat in a row makes it 3 and forces another draw, and a
		// different index resets it to 1.
		do
		{
			 oldPowerIndex=selectPowerIndex;
			 selectPowerIndex=Random.Range(0,PowerUp.Length);
			
			if(selectPowerIndex == oldPowerIndex)
			{
			 oldPowerCount = oldPowerCount + 1;
				
			}
			else if(selectPowerIndex!=oldPowerIndex)
			{
				if(PowerUp[oldPowerIndex].gameObject.name == "PowerUp_Shild" && (PowerUp[selectPowerIndex].gameObject.name == "PowerUp_Boost" ||PowerUp[selectPowerIndex].gameObject.name == "PowerUp_DubleJump"))
				{
				selectPowerIndex=Random.Range(11,13);
					
				}
				else if(PowerUp[oldPowerIndex].gameObject.name == "PowerUp_Boost" && (PowerUp[selectPowerIndex].gameObject.name == "PowerUp_Shild" ||PowerUp[selectPowerIndex].gameObject.name == "PowerUp_DubleJump"))
				{
				selectPowerIndex=Random.Range(11,13);
					
				}
				else if(PowerUp[oldPowerIndex].gameObject.name == "PowerUp_DubleJump" && (PowerUp[selectPowerIndex].gameObject.name == "PowerUp_Shild" ||PowerUp[selectPowerIndex].gameObject.name == "PowerUp_Boost")) 
				{
				selectPowerIndex=Random.Range(11,13);
					
				}
				
				 oldPowerCount = 1;
			}
			
		}
		
		while(oldPowerCount > 2);
		
		return PowerUp[selectPowerIndex];
		
	}
	
	public GameObject SelectTerrain()
	{
		previousTerrain = currentTerrain;
		int selectedTerainIndex=Random.Range(0,TerrainPat.Length);
		// Both tests always run, and the draw repeats until the entry is inactive and not named
		// like the current piece.
		while(TerrainPat[selectedTerainIndex].active | TerrainPat[selectedTerainIndex].name.Equals(currentTerrain))
		{
			selectedTerainIndex=Random.Range(0,TerrainPat.Length);
		}
		
		currentTerrain = TerrainPat[selectedTerainIndex].name;
		return TerrainPat[selectedTerainIndex];
	}
	public string PreviousTerrain{
		get{return previousTerrain;}
	}
	
	
	public GameObject SelectCoinPattern()
	{
		int selectedPatternIndex=Random.Range(0,Patrns.Length);
		while(Patrns[selectedPatternIndex].active)
		{
			
			selectedPatternIndex=Random.Range(0,Patrns.Length);
		}
		return Patrns[selectedPatternIndex];
	}

}
