using UnityEngine;

public class CoinHolderScript : MonoBehaviour {
	
	public GameObject[] coinPattern;
	Transform coinSpawnPoint;
	GameObject selectedCoinPattern;

	// Use this for initialization
	void Start () {
	
	}

	void OnEnable()
	{
		// Each enable places a pattern at this child's position.
		coinSpawnPoint = transform.FindChild("CoinSpawn1").transform;
		
		// Takes the first inactive pattern in array order; none when every pattern is in use.
		selectedCoinPattern = null;
		foreach(GameObject pattern in coinPattern)
		{
			if(!pattern.activeSelf)
			{
				selectedCoinPattern = pattern;
				break;
			}
		}
		if(selectedCoinPattern == null) return;
		selectedCoinPattern.transform.position = coinSpawnPoint.position;
		selectedCoinPattern.SetActiveRecursively(true);
		
		
	}
}
