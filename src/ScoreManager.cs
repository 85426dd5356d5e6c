using UnityEngine;

public class ScoreManager : MonoBehaviour {
	
	public int _Health=0;
	public int totalCoinCollect=0;
	public float DistanceCoverd=0;
	public int TotalHitCount=0;
	
	public ClickManagerHUD clickmanager;
	public PlayerScript alexMovementScript;
	public int DefaultDisVal=1;
	
	// Use this for initialization

	void Start () {
	}
	
	
	void Update () {	
		if(gameObject.GetComponent<GameState>().gameStateObj==GameState.GameStateEnum.GameStart && Time.timeScale!=0){
			TotaldistanceCoverd(0.4f,DefaultDisVal);
			clickmanager.ShowLife(alexMovementScript.life);
        	clickmanager.ShowStar(totalCoinCollect);
			clickmanager.ShowScore(DistanceCoverd);
			
		
		}
		
	
	}
	
	
	
	public void PlayerHealth(int DecHealth){
		_Health=_Health-DecHealth;
		
	}
	
	/// <summary>
	/// Example: 5 coins at powerset 2 adds 10 to the total.
	/// </summary>
	public void totalCoinNormal(int setval ,int powerset){
		totalCoinCollect=totalCoinCollect+(setval*powerset);
	}
	
	/// <summary>
	/// Stores the multiplier in DefaultDisVal, so every later Update keeps applying it until the
	/// multiplier power ends. Example: 0.4 × 2 adds 0.8 each frame.
	/// </summary>
	public void TotaldistanceCoverd(float setval,int powerset){
		DefaultDisVal=powerset;

		DistanceCoverd=DistanceCoverd+(setval*powerset);
	}
}
