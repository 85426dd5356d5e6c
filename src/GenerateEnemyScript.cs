/*
 * Spawn marker on the track. When it comes into view and the GameManager's ObstacleEntryScript
 * allows placement, it takes an inactive obstacle from the pool, moves it to this marker's first
 * child, tilts barricades at two named spawn points, and activates the obstacle. The marker turns
 * green while placing and cyan after leaving view.
 */
using UnityEngine;

public class GenerateEnemyScript : MonoBehaviour {
	
	private ObstacleEntryScript obstacleEntryScript;
	private Transform mySpawnPoint;
	private GameObject target;
	private bool obstaclePlaced;
	private Transform objectLimit;
	private Transform camStart;
	
	void Start(){
		camStart = Camera.main.transform.FindChild("CamStart").transform;
		obstacleEntryScript =  GameObject.Find("GameManager").GetComponent<ObstacleEntryScript>();
		mySpawnPoint = transform.GetChild(0).transform;
	}
	
	void OnBecameVisible(){
		
		// The spawn point is read again on each appearance, so the marker's current first child is
		// used.
		mySpawnPoint = transform.GetChild(0).transform;
		
		int obstacleSpawnCheck = Random.Range(0,4);
		
		if( obstacleEntryScript.PlaceObstacle == true){
			renderer.material.color = Color.green;
			
		target = obstacleEntryScript.SelectEnemy();
			// Null means every pooled obstacle is already active, so nothing spawns this time.
			if(target == null) return;
			
			target.transform.position = mySpawnPoint.transform.position;
		
		
			// Barricades get opposite z tilts at PosThreeTerrain and PosFirstTerrain. At other
			// spawn points, rotation is left as it was.
			if(target.gameObject.name.Equals("barricade_new") || target.gameObject.name.Equals("barricade_small")){
				if(mySpawnPoint.name.Equals("PosThreeTerrain") ){
			
					target.transform.eulerAngles = new Vector3(0,0,16.65735f);
			
				}
			}
			if(target.gameObject.name.Equals("barricade_new") || target.gameObject.name.Equals("barricade_small")){
				if(mySpawnPoint.name.Equals("PosFirstTerrain") ){
			
					target.transform.eulerAngles = new Vector3(0,0,-16.65735f);
			
				}
			}
			
			target.SetActiveRecursively(true);
		}
	}
	
	
	
	void OnBecameInvisible(){
		renderer.material.color = Color.cyan;
	}
}
