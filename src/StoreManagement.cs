/*
 * Runs the in-game store and the game-over bookkeeping. Start loads the saved high score and
 * power-up levels and, on iPhone and Android, schedules label and bar setup two seconds later. On
 * those platforms, Update refreshes the coin and key displays every frame and, once per game over,
 * credits the run's coins, updates the saved best distance and posts the score. The Buy methods
 * start purchases, and the static callbacks reach this component through instance and the
 * remembered message strings to raise a level, refresh its label and bar, save it and update the
 * PowerUpManager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using Welderex;


public class StoreManagement : MonoBehaviour {
	
	private Welderex.VirtualGood save_me_keys;
	private User currentUser;
	private GameState gameInformation;
	private ScoreManager scoreInformation;
	private PlayerOnlineInformation playerOnlineInformation;
	/// <summary>
	/// Latch that lets the game-over block run once per game over. Update sets it back to true
	/// whenever the state is anything other than GameOver.
	/// </summary>
	private bool submitScore = true;
	/// <summary>
	/// Holds the saved best distance, or this run's distance when it beats the user's stored score.
	/// </summary>
	public int ScoreToBeSubmitted;
	private int oldScore;
	/// <summary>
	/// Coins collected in the run just ended, sent to the store as main currency.
	/// </summary>
	private int coinsToCredit;
	
	/// <summary>
	/// Each power-up level runs from 0 to 7 and indexes that power-up's price array in
	/// WelderexStore; Start replaces these defaults with the saved values.
	/// </summary>
	private int coinDoublerCount = 2;
	
	private int magnetCount = 2;
	
	private int tornadoPowerCount = 2;
	
	private int doubleMultiplierCount = 2;

	private int powerBoostCount = 2;
	
	private int powerJumboCount = 2;
	
	private int doubleJumpCount = 2;

	/// <summary>
	/// Each power-up has a slider for its level and a label showing the price of the level it would
	/// buy next.
	/// </summary>
	public UISlider coinDoublerProgressBar;
	public UILabel coinDoublerLabel;
	
	public UISlider magnetButtonProgressBar;
	public UILabel magnetLabel;
	
	public UISlider multiplierButtonProgressBar;
	public UILabel multiplierLabel;
	/// <summary>
	/// Shows the multiplier as "x" followed by its level, for example "x4".
	/// </summary>
	public UILabel scoreMultiplier;
	
	public UISlider tornado_PowerButtonProgressBar;
	public UILabel tornadoLabel;
	
	
	public UISlider powerBoosterProgressBar;
	public UILabel powerBoosterLabel;
	
	public UISlider jumboProgressBar;
	public UILabel powerJumboLabel;
	
	public UISlider doubleJumpProgressBar;
	public UILabel doubleJumpLabel;

	public UILabel storeCoinDisplay;
	public UILabel storeKeyDisplay;
		
	public Highscore highScoreManagement;
	private int highScore;
	private PowerUpManager powerUpManager;
	
	/// <summary>
	/// These are static because the purchase callbacks are static. They hold which item the last
	/// Buy call asked for, so a second Buy call before the callback arrives overwrites the first.
	/// </summary>
	private static string message;
	private static string messageGood;
	

	
	private static int numberOfKeys = 0;
	
	/// <summary>
	/// Set in Start. The static callbacks dereference it, so they need Start to have run first.
	/// </summary>
	static StoreManagement instance = null;
	
	void Start(){
		
		instance = this;
		
		powerUpManager = GameObject.Find("GameManager").GetComponent<PowerUpManager>();
		
		currentUser = User.GetCurrentUser();
		
		highScore = PlayerPrefs.GetInt("HighScore");
		
		gameInformation = GameObject.Find("GameManager").GetComponent<GameState>();
		scoreInformation = GameObject.Find("GameManager").GetComponent<ScoreManager>();
		
			
		// The coroutine is started before the levels are read below. Because it waits two seconds
		// before touching them, Start has finished and the saved levels are in place by then.
		if(Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android){
			StartCoroutine(InitializeLabelsAndProgressBars());
		}
		
		// The balance shown here is read on every platform, but only mobile refreshes it again in
		// Update.
		storeCoinDisplay.text =  IAP.GetCurrentUserMainBalance().ToString();
		
		ScoreToBeSubmitted = PlayerPrefs.GetInt("HighScore");

	    // PlayerPrefs.GetInt returns 0 for a key never written, so on a first run every power-up
	    // starts at level 0 and the field defaults of 2 are replaced. The keys must match the ones
	    // HandleVirtualGoodPurchase writes.
	    coinDoublerCount = PlayerPrefs.GetInt("CoinDoublerCount2");
		
		magnetCount = PlayerPrefs.GetInt("MagnetCount1");
		
		tornadoPowerCount = PlayerPrefs.GetInt("TornadoPowerCount1");
		
		doubleMultiplierCount = PlayerPrefs.GetInt("MultiplierCount1");
		
		powerBoostCount = PlayerPrefs.GetInt("PowerBoostCount");
		
		powerJumboCount = PlayerPrefs.GetInt("PowerJumboCount");
		
		doubleJumpCount = PlayerPrefs.GetInt("DoubleJumpCount");
		
		// Looked up only on mobile. The coin and key Buy methods read IsPlayerOnline from it.
		if(Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android){
		playerOnlineInformation = GameObject.Find("WelderexStore").GetComponent<PlayerOnlineInformation>();
		}
		
		
	}
	 
	
	void Update(){
		// Key and coin counts are copied to the store labels every frame on mobile.
		if(Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android){
			 storeKeyDisplay.text = currentUser.UserSaveMeKeys.ToString();
			storeCoinDisplay.text =  IAP.GetCurrentUserMainBalance().ToString();
			

			if(gameInformation.gameStateObj == GameState.GameStateEnum.GameOver){
				
				// Without this latch, coins would be credited and the score posted again on every
				// frame of the game-over screen.
				if(submitScore){
					coinsToCredit = scoreInformation.totalCoinCollect;
					// The result goes to HandleGiveVirtualCurrency, which takes no action on
					// either outcome.
					IAP.GiveCurrency(coinsToCredit,Currency.MainCurrency, HandleGiveVirtualCurrency);
					
					// The stored score is an int and the distance is truncated when saved. For
					// example, with a stored score of 1200 and a distance of 1234.9, the new best
					// saved is 1234.
					if(currentUser.UserScore < scoreInformation.DistanceCoverd){
						currentUser.UserScore = (int)(scoreInformation.DistanceCoverd);
						ScoreToBeSubmitted = (int)(scoreInformation.DistanceCoverd);
						currentUser.Save(HandleSaveAction);
						PlayerPrefs.SetInt("HighScore", (int)scoreInformation.DistanceCoverd);
						highScore = (int)(scoreInformation.DistanceCoverd);
						
					}else if(currentUser.UserScore >= scoreInformation.DistanceCoverd){
						// The run did not beat the stored score, so the saved high score is
						// submitted instead.
						ScoreToBeSubmitted = PlayerPrefs.GetInt("HighScore");
					}
					
					// This runs after the branch, so PlayerHighScore reports the best distance
					// whether or not this run was a new best.
					highScore = PlayerPrefs.GetInt("HighScore");
					
					// The Facebook login state picks which Highscore method posts the score.
					if(currentUser.UserIsRegisteredFacebook){
						highScoreManagement.PostScoreLoggedInToFacebook();
					}else if(currentUser.UserIsRegisteredFacebook == false){
						highScoreManagement.PostScoreToFacebook();
					}
						submitScore = false;
				}
			}
		}
	
	
		// This runs on every platform, so the latch is re-armed as soon as a new run leaves the
		// GameOver state.
		if(gameInformation.gameStateObj != GameState.GameStateEnum.GameOver){
			submitScore = true;
		}
	}
	
	/// <summary>
	/// The saved best distance, updated at game over.
	/// </summary>
	public int PlayerHighScore{
		get{
			return highScore;
		}
	}
	
	 /// <summary>
	 /// The attribute marks the method as one that native code may call back on ahead-of-time
	 /// compiled platforms, which is why these handlers are static. Neither branch here acts on the
	 /// result.
	 /// </summary>
	 [MonoPInvokeCallbackAttribute(typeof(Welderex.Action))]
	 public static void HandleSaveAction(bool success, Error error, string itemID, Actions action)
    {
        if (success)
        {
			
        }
    }
	
	 [MonoPInvokeCallbackAttribute(typeof(Welderex.Action))]
	 public static void HandleGiveVirtualCurrency(bool success, Error error, string itemID, Actions action)
    {
        if (success)
        {
        }
    }
	
	/// <summary>
	/// Coin packs can be bought only while the player is online. message is set before the request
	/// so the callback can tell which pack it was.
	/// </summary>
	public void BuyStackOfCoins(){
		
		if(playerOnlineInformation.IsPlayerOnline){
		message = "StackOfCoins";
		IAP.BuyVirtualCurrency(WelderexStore.stackOfCoins, HandleVirtualCurrencyPurchase);
		}else if(playerOnlineInformation.IsPlayerOnline == false){
		}
	}
	
	public void BuyBagOfCoins(){
		
		if(playerOnlineInformation.IsPlayerOnline){
		message = "BagOfCoins";
		IAP.BuyVirtualCurrency(WelderexStore.bagOfCoins, HandleVirtualCurrencyPurchase);
		}else if(playerOnlineInformation.IsPlayerOnline == false){
		}
	}
	
	
	public void BuyPileOfCoins(){
		
		if(playerOnlineInformation.IsPlayerOnline){
		message = "PileOfCoins";
		IAP.BuyVirtualCurrency(WelderexStore.pileOfCoins, HandleVirtualCurrencyPurchase);
		}else if(playerOnlineInformation.IsPlayerOnline == false){
		}
	}
	
	public void BuyPilesOfCoins(){
		
		if(playerOnlineInformation.IsPlayerOnline){
		message = "PilesOfCoins";
		IAP.BuyVirtualCurrency(WelderexStore.pilesOfCoins, HandleVirtualCurrencyPurchase);
		}else if(playerOnlineInformation.IsPlayerOnline == false){
		}
	}
	
	/// <summary>
	/// The level indexes the price array, so the item bought is the next level's good. For example,
	/// at level 3 coinDoublers[3] is requested. At level 7 no request is made, although messageGood
	/// is still set.
	/// </summary>
	public void BuyCoinDoubler(){
		messageGood = "CoinDoubler";
		
		if(coinDoublerCount < 7){
		IAP.BuyVirtualGood(WelderexStore.coinDoublers[coinDoublerCount], 1, Currency.MainCurrency, HandleVirtualGoodPurchase);
		}
		
	}
	
	/// <summary>
	/// This is paid with real money and shares the goods callback. "SaveMeKeys" matches none of its
	/// branches, so on success only SetPowers runs.
	/// </summary>
	public void BuySaveMeKeys(){
		
		if(playerOnlineInformation.IsPlayerOnline){
		messageGood = "SaveMeKeys";
		IAP.BuyWithRealMoney(WelderexStore.save_me_keys, HandleVirtualGoodPurchase);
		}else if(playerOnlineInformation.IsPlayerOnline == false){
		}
	}

	public void BuyMagnet(){
		messageGood = "Magnet";
		
		if(magnetCount < 7){
		IAP.BuyVirtualGood(WelderexStore.magnets[magnetCount], 1, Currency.MainCurrency, HandleVirtualGoodPurchase);
		}
	}
	
	public void BuyTornadoPower(){ 
		messageGood = "tornado_Power";
		
		if(tornadoPowerCount < 7){
		IAP.BuyVirtualGood(WelderexStore.tornadoPowers[tornadoPowerCount], 1, Currency.MainCurrency, HandleVirtualGoodPurchase);
		}
	}
	
	public void BuyMultiplier(){
		messageGood = "Multiplier";
		
		if(doubleMultiplierCount < 7){
		IAP.BuyVirtualGood(WelderexStore.multipliers[doubleMultiplierCount], 1, Currency.MainCurrency, HandleVirtualGoodPurchase);
		}
	}

	public void BuyPowerBooster(){
		messageGood = "PowerBooster";
		
		if(powerBoostCount < 7){
		IAP.BuyVirtualGood(WelderexStore.powerBoosters[powerBoostCount], 1, Currency.MainCurrency, HandleVirtualGoodPurchase);
		}
	}
	
	public void BuyJumboCoin(){
		messageGood = "JumboCoin";
		
		if(powerJumboCount < 7){
		IAP.BuyVirtualGood(WelderexStore.jumboCoins[powerJumboCount], 1, Currency.MainCurrency, HandleVirtualGoodPurchase);
		}
	}
	
	public void BuyDoubleJump(){
		messageGood = "DoubleJump";
		
		if(doubleJumpCount < 7){
		IAP.BuyVirtualGood(WelderexStore.doubleJumps[doubleJumpCount], 1, Currency.MainCurrency, HandleVirtualGoodPurchase);
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(Welderex.Action))]
	public static void HandleVirtualGoodPurchase(bool success, Error error, string itemID, Actions action){
		if(success){
			
			if(messageGood.Equals("CoinDoubler")){
			instance.coinDoublerCount++;	
			instance.coinDoublerLabel.text = WelderexStore.coinDoublers[instance.coinDoublerCount].VirtualGoodMainCurrency.ToString();
			
			instance.InitializeCoinDoublerProgressBar();
			PlayerPrefs.SetInt("CoinDoublerCount2", instance.coinDoublerCount);
			}
			
			
			if(messageGood.Equals("Magnet")){
			instance.magnetCount++;
			instance.magnetLabel.text = WelderexStore.magnets[instance.magnetCount].VirtualGoodMainCurrency.ToString();
			
			instance.InitializeMagnetProgressBar();
			PlayerPrefs.SetInt("MagnetCount1", instance.magnetCount);
			}
			
			if(messageGood.Equals("tornado_Power")){
			instance.tornadoPowerCount++;
			instance.tornadoLabel.text = WelderexStore.tornadoPowers[instance.tornadoPowerCount].VirtualGoodMainCurrency.ToString();
			
			instance.InitializeTornadoProgressBar();
			PlayerPrefs.SetInt("TornadoPowerCount1", instance.tornadoPowerCount);
			}
			
			if(messageGood.Equals("Multiplier")){
			instance.doubleMultiplierCount++;
			// The multiplier's text is the level itself, so level 4 displays "x4".
			instance.scoreMultiplier.text = "x" + instance.doubleMultiplierCount;
			instance.multiplierLabel.text = WelderexStore.multipliers[instance.doubleMultiplierCount].VirtualGoodMainCurrency.ToString();
			
			instance.InitializeMultiplierProgressBar();
			PlayerPrefs.SetInt("MultiplierCount1", instance.doubleMultiplierCount);
			}
			
		if(messageGood.Equals("PowerBooster")){
			instance.powerBoostCount++;
			instance.powerBoosterLabel.text = WelderexStore.powerBoosters[instance.powerBoostCount].VirtualGoodMainCurrency.ToString();
			
			instance.InitializePowerBoosterProgressBar();
			// The value is written through the property, which returns the same field just
			// incremented.
			PlayerPrefs.SetInt("PowerBoostCount", instance.PowerBoostCount);
			
			}
			
			if(messageGood.Equals("JumboCoin")){
			instance.powerJumboCount++;
			instance.powerJumboLabel.text = WelderexStore.jumboCoins[instance.powerJumboCount].VirtualGoodMainCurrency.ToString();
			
			instance.InitializeJumboCoinProgressBar();
			PlayerPrefs.SetInt("PowerJumboCount", instance.PowerJumboCount);
			
			}
		
		if(messageGood.Equals("DoubleJump")){
			instance.doubleJumpCount++;
			instance.doubleJumpLabel.text = WelderexStore.doubleJumps[instance.doubleJumpCount].VirtualGoodMainCurrency.ToString();
			
			instance.InitializeDoubleJumpProgressBar();
			PlayerPrefs.SetInt("DoubleJumpCount", instance.DoubleJumpCount);
			
			}
		
			instance.powerUpManager.SetPowers();
		
		}else{
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(Welderex.Action))]
	public static void HandleVirtualCurrencyPurchase(bool success, Error error, string itemID, Actions action){
		if(success){
			
			if(message.Equals("StackOfCoins")){
				
			}
			
			if(message.Equals("BagOfCoins")){
				
			}
			
			if(message.Equals("PileOfCoins")){
				
			}
			
			if(message.Equals("PilesOfCoins")){
				
			}
		}else{			
		}
	}
	
	/// <summary>
	/// The two-second wait gives Start time to load the saved levels before the bars and price
	/// labels are drawn from them.
	/// </summary>
	IEnumerator InitializeLabelsAndProgressBars(){
		
		yield return new WaitForSeconds(2);
		InitializeCoinDoublerProgressBar();
		InitializeMagnetProgressBar();
		InitializeMultiplierProgressBar();
		InitializeTornadoProgressBar();
		InitializePowerBoosterProgressBar();
		InitializeJumboCoinProgressBar();
		InitializeDoubleJumpProgressBar();
		
		
		// Each label shows the price at the current level's index, meaning the next level to buy.
		coinDoublerLabel.text = WelderexStore.coinDoublers[coinDoublerCount].VirtualGoodMainCurrency.ToString();
	    magnetLabel.text = WelderexStore.magnets[magnetCount].VirtualGoodMainCurrency.ToString();
		tornadoLabel.text = WelderexStore.tornadoPowers[tornadoPowerCount].VirtualGoodMainCurrency.ToString();
		multiplierLabel.text = WelderexStore.multipliers[doubleMultiplierCount].VirtualGoodMainCurrency.ToString();
		powerBoosterLabel.text = WelderexStore.powerBoosters[powerBoostCount].VirtualGoodMainCurrency.ToString();
		powerJumboLabel.text = WelderexStore.jumboCoins[powerJumboCount].VirtualGoodMainCurrency.ToString();
		doubleJumpLabel.text = WelderexStore.doubleJumps[doubleJumpCount].VirtualGoodMainCurrency.ToString();
	}
	
	public User CurrentUser{
		get{
			return currentUser;
		}
	}
		
		
	/// <summary>
	/// Maps levels 0 to 7 to about level/7, cut to two decimals. For example, 3 gives 0.42, 4 gives
	/// 0.57 and 7 gives 1.00. Any other value leaves the slider where it was.
	/// </summary>
	private void InitializeDoubleJumpProgressBar(){
		if(doubleJumpCount == 0){
			doubleJumpProgressBar.sliderValue = 0.0f;
		}else if(doubleJumpCount == 1){
			doubleJumpProgressBar.sliderValue = 0.14f;
		}else if(doubleJumpCount == 2){
			doubleJumpProgressBar.sliderValue = 0.28f;
		}else if(doubleJumpCount == 3){
			doubleJumpProgressBar.sliderValue = 0.42f;
		}
		else if(doubleJumpCount == 4){
			doubleJumpProgressBar.sliderValue = 0.57f;
		}
		else if(doubleJumpCount == 5){
			doubleJumpProgressBar.sliderValue = 0.71f;
		}
		
		else if(doubleJumpCount == 6){
			doubleJumpProgressBar.sliderValue = 0.85f;
		}
		
		else if(doubleJumpCount == 7){
			doubleJumpProgressBar.sliderValue = 1.00f;
		}
	}
	/// <summary>
	/// This uses the same level-to-fill mapping as the double-jump bar.
	/// </summary>
	private void InitializeCoinDoublerProgressBar(){
		if(coinDoublerCount == 0){
			coinDoublerProgressBar.sliderValue = 0.0f;
		}else if(coinDoublerCount == 1){
			coinDoublerProgressBar.sliderValue = 0.14f;
		}else if(coinDoublerCount == 2){
			coinDoublerProgressBar.sliderValue = 0.28f;
		}else if(coinDoublerCount == 3){
			coinDoublerProgressBar.sliderValue = 0.42f;
		}
		else if(coinDoublerCount == 4){
			coinDoublerProgressBar.sliderValue = 0.57f;
		}
		else if(coinDoublerCount == 5){
			coinDoublerProgressBar.sliderValue = 0.71f;
		}
		
		else if(coinDoublerCount == 6){
			coinDoublerProgressBar.sliderValue = 0.85f;
		}
		else if(coinDoublerCount == 7){
			coinDoublerProgressBar.sliderValue = 1.00f;
		}
	}
	
	/// <summary>
	/// This uses the same mapping, driven by the jumbo coin level.
	/// </summary>
	private void InitializeJumboCoinProgressBar(){
		if(powerJumboCount == 0){
			jumboProgressBar.sliderValue = 0.0f;
		}else if(powerJumboCount == 1){
			jumboProgressBar.sliderValue = 0.14f;
		}else if(powerJumboCount == 2){
			jumboProgressBar.sliderValue = 0.28f;
		}else if(powerJumboCount == 3){
			jumboProgressBar.sliderValue = 0.42f;
		}
		else if(powerJumboCount == 4){
			jumboProgressBar.sliderValue = 0.57f;
		}
		else if(powerJumboCount == 5){
			jumboProgressBar.sliderValue = 0.71f;
		}
		
		else if(powerJumboCount == 6){
			jumboProgressBar.sliderValue = 0.85f;
		}
		
		else if(powerJumboCount == 7){
			jumboProgressBar.sliderValue = 1.00f;
		}
	}
	
	/// <summary>
	/// This uses the same mapping, driven by the magnet level.
	/// </summary>
	private void InitializeMagnetProgressBar(){
		if(magnetCount == 0){
			magnetButtonProgressBar.sliderValue = 0.0f;
		}else if(magnetCount == 1){
			magnetButtonProgressBar.sliderValue = 0.14f;
		}else if(magnetCount == 2){
			magnetButtonProgressBar.sliderValue = 0.28f;
		}else if(magnetCount == 3){
			magnetButtonProgressBar.sliderValue = 0.42f;
		}
		else if(magnetCount == 4){
			magnetButtonProgressBar.sliderValue = 0.57f;
		}
		else if(magnetCount == 5){
			magnetButtonProgressBar.sliderValue = 0.71f;
		}
		
		else if(magnetCount == 6){
			magnetButtonProgressBar.sliderValue = 0.85f;
		}
		else if(magnetCount == 7){
			magnetButtonProgressBar.sliderValue = 1.00f;
		}
	}
	
	/// <summary>
	/// This uses the same mapping, driven by the tornado level.
	/// </summary>
	private void InitializeTornadoProgressBar(){
		if(tornadoPowerCount == 0){
			tornado_PowerButtonProgressBar.sliderValue = 0.0f;
		}else if(tornadoPowerCount == 1){
			tornado_PowerButtonProgressBar.sliderValue = 0.14f;
		}else if(tornadoPowerCount == 2){
			tornado_PowerButtonProgressBar.sliderValue = 0.28f;
		}else if(tornadoPowerCount == 3){
			tornado_PowerButtonProgressBar.sliderValue = 0.42f;
		}
		else if(tornadoPowerCount == 4){
			tornado_PowerButtonProgressBar.sliderValue = 0.57f;
		}
		else if(tornadoPowerCount == 5){
			tornado_PowerButtonProgressBar.sliderValue = 0.71f;
		}
		
		else if(tornadoPowerCount == 6){
			tornado_PowerButtonProgressBar.sliderValue = 0.85f;
		}
		else if(tornadoPowerCount == 7){
			tornado_PowerButtonProgressBar.sliderValue = 1.00f;
		}
	}
	
	/// <summary>
	/// This uses the same mapping, driven by the multiplier level.
	/// </summary>
	private void InitializeMultiplierProgressBar(){
		if(doubleMultiplierCount == 0){
			multiplierButtonProgressBar.sliderValue = 0.0f;
		}else if(doubleMultiplierCount == 1){
			multiplierButtonProgressBar.sliderValue = 0.14f;
		}else if(doubleMultiplierCount == 2){
			multiplierButtonProgressBar.sliderValue = 0.28f;
		}else if(doubleMultiplierCount == 3){
			multiplierButtonProgressBar.sliderValue = 0.42f;
		}
		else if(doubleMultiplierCount == 4){
			multiplierButtonProgressBar.sliderValue = 0.57f;
		}
		else if(doubleMultiplierCount == 5){
			multiplierButtonProgressBar.sliderValue = 0.71f;
		}
		
		else if(doubleMultiplierCount == 6){
			multiplierButtonProgressBar.sliderValue = 0.85f;
		}
		else if(doubleMultiplierCount == 7){
			multiplierButtonProgressBar.sliderValue = 1.00f;
		}
	}
	
	/// <summary>
	/// This uses the same mapping, driven by the power boost level.
	/// </summary>
	private void InitializePowerBoosterProgressBar(){
		if(powerBoostCount == 0){
			powerBoosterProgressBar.sliderValue = 0.0f;
		}else if(powerBoostCount == 1){
			powerBoosterProgressBar.sliderValue = 0.14f;
		}else if(powerBoostCount == 2){
			powerBoosterProgressBar.sliderValue = 0.28f;
		}else if(powerBoostCount == 3){
			powerBoosterProgressBar.sliderValue = 0.42f;
		}
		else if(powerBoostCount == 4){
			powerBoosterProgressBar.sliderValue = 0.57f;
		}
		else if(powerBoostCount == 5){
			powerBoosterProgressBar.sliderValue = 0.71f;
		}
		
		else if(powerBoostCount == 6){
			powerBoosterProgressBar.sliderValue = 0.85f;
		}
		else if(powerBoostCount == 7){
			powerBoosterProgressBar.sliderValue = 1.00f;
		}
	}
	
	/// <summary>
	/// These read-only properties expose the current power-up levels, which change only through
	/// successful purchases and the values loaded in Start.
	/// </summary>
	public int CoinDoublerCount{
		get{
			return coinDoublerCount;
		}
	}
	
	public int MagnetCount{
		get{
			return magnetCount;
		}
	}
	
	public int TornadoPowerCount{
		get{
			return tornadoPowerCount;
		}
	}
	
	public int DoubleMultiplierCount{
		get{
			return doubleMultiplierCount;
		}
	}
	
	public int PowerBoostCount{
		get{
			return powerBoostCount;
		}
	}
	
	public int PowerJumboCount{
		get{
			return powerJumboCount;
		}
	}
	
	public int DoubleJumpCount{
		get{
			return doubleJumpCount;
		}
	}
	
	/// <summary>
	/// The backing field is static, so every StoreManagement shares one key count.
	/// </summary>
	public int NumberOfKeys{
		get{
			return numberOfKeys;
		}
		set{
			numberOfKeys = value;
		}
	}
	
}
