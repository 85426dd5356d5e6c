/*
 * Persists across scene loads and, each time the "test" scene loads, decides whether the
 * high-score board is shown. A load of the tutorial scene sets startGame, so that the second
 * "test" load starts the game with the board hidden. The first "test" load, and a second one not
 * preceded by the tutorial, set the state to None and show the board, writing the stored high
 * score on Android and iPhone.
 */
using UnityEngine;

public class BoardScript : MonoBehaviour {

	public GameState gameState;
	public bool startGame;
	int  gameCounter;
	public GameObject scoreBoard;
	int playerHighScore;

	// Use this for initialization
	void Start () {
		startGame = false;
		DontDestroyOnLoad(this.gameObject);
	}

	void OnLevelWasLoaded()
	{
		if(Application.loadedLevelName.Equals("TutorialScene"))
		{
			startGame = true;
		}
	
		if(Application.loadedLevelName.Equals("test"))
		{
			playerHighScore = PlayerPrefs.GetInt("HighScore");
			gameState = GameObject.Find("GameManager").GetComponent<GameState>();
			// gameCounter counts loads of the "test" scene, and only counts 1 and 2 set the state.
			// Later loads leave gameStateObj as the found GameState already has it.
			gameCounter++;
			scoreBoard = GameObject.Find("ScoreBoard").transform.FindChild("HighScoreLabel").gameObject;

			if(gameCounter==1)
			{
				gameState.gameStateObj = GameState.GameStateEnum.None;
			}
		
			if(gameCounter==2)
			{
				if(startGame == true)
				{
					gameState.gameStateObj = GameState.GameStateEnum.GameStart;
					startGame = false;
				}
				else
				{
					gameState.gameStateObj = GameState.GameStateEnum.None;
				}
			}
		
			if(gameState.gameStateObj==GameState.GameStateEnum.None)
			{
				scoreBoard.transform.parent.gameObject.SetActiveRecursively(true);
                
				if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
				{
				    scoreBoard.GetComponent<TextMesh>().text = playerHighScore.ToString();
				}
			}
			else if(gameState.gameStateObj==GameState.GameStateEnum.GameStart)
			{
				scoreBoard.transform.parent.gameObject.SetActiveRecursively(false);
			}
		}
	}
}
