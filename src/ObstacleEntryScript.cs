/*
 * Owns the obstacle pool that spawn markers draw from, and gates spawning. Placement stays off for
 * five seconds after Start and then stays on.
 */
using UnityEngine;
using System.Collections;

public class ObstacleEntryScript : MonoBehaviour {
	
	public GameObject[] enemyPool;
	private GameObject myCam;
	private Transform switchStart;
	private Transform switchEnd;
	private GameObject target;
	private bool placeObstacle;
	private int randomEnemy;
	
	void Start(){
		myCam = GameObject.Find("MyCam");
		StartCoroutine(StartEnemyGeneration());
	}
	
	IEnumerator StartEnemyGeneration(){
		yield return new WaitForSeconds(5);
		placeObstacle = true;
	}
	
	void Update(){
		
	}
	
	/// <summary>
	/// Picks random pool entries until an inactive one is found; null when every obstacle is active.
	/// </summary>
	public GameObject SelectEnemy(){
		int count = 0;
		foreach(GameObject enemy in enemyPool){
			if(!enemy.active) count++;
		}
		if(count == 0) return null;
		
		randomEnemy = Random.Range(0,enemyPool.Length);
		
		// This loop ends because the count check found at least one inactive entry. For example,
		// with 4 entries and one inactive, each draw hits that entry with chance 1/4.
		while(enemyPool[randomEnemy].active){
			randomEnemy = Random.Range(0,enemyPool.Length);
		}
		
		return enemyPool[randomEnemy];
	}
	
	public bool PlaceObstacle{
		get{
			return placeObstacle;
		}
	}
}
