/*
 * Each time this object is re-enabled after a three-second warm-up from Start, it takes a coin
 * pattern from the GameManager's AllArrayHolderScript. It places the pattern at a random spawn
 * point with z set to 0 and activates it with its children.
 */
using UnityEngine;
using System.Collections;

public class SelectCoinPattern : MonoBehaviour {
	private AllArrayHolderScript allArrayScript;
	public GameObject[] coinsSpawnPointArray;
	private GameObject target;
	private bool startCoinPattern;
	// Use this for initialization
	void Start () {
		allArrayScript=GameObject.Find("GameManager").GetComponent<AllArrayHolderScript>();
		StartCoroutine(StartCoinPattern());		
	}

	void OnEnable(){
		
		if(startCoinPattern) {
			allArrayScript=GameObject.Find("GameManager").GetComponent<AllArrayHolderScript>();
			// The integer Range excludes its maximum, so the index runs from 0 to Length - 1.
			int _randomIndex=Random.Range(0,coinsSpawnPointArray.Length);
			target=allArrayScript.SelectCoinPattern();
			target.transform.position=coinsSpawnPointArray[_randomIndex].transform.position;
			target.transform.position=new Vector3(target.transform.position.x,target.transform.position.y,0);
			target.SetActiveRecursively(true);
		
	}
	}	
	IEnumerator StartCoinPattern(){
		yield return new WaitForSeconds(3);
		startCoinPattern=true;
		
	}
}
