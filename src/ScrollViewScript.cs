/*
 * Runs a three-tab shop screen (boost, store, earn coins). A tab click puts its grid back at the
 * height it had at Start, swaps the header and button sprites so only that tab looks pressed, and
 * shows only that tab's grid. Each buy button logs an analytics event and hands the purchase to
 * the StoreManagement on the "WelderexManagement" object. Escape goes back to the HUD named by the
 * "Back_Handle" preference. The like reward is saved in PlayerPrefs, so Start hides the like entry
 * on later runs.
 */
using UnityEngine;

public class ScrollViewScript : MonoBehaviour {
	public GameObject boostGridPanel;
	public GameObject storeGridPanel;
	public GameObject earncoinGridPanel;
	
	public GameObject boostButton;
	public GameObject earncoinButton;
	public GameObject storeButton;
	
	public GameObject _mainMenuHUD;
	public GameObject _scrollViewHUD;
	
	public GameObject topText;
	
	private StoreManagement storeInformation;
	
	/// <summary>
	/// Grid positions taken in Start. Each tab click resets only the y of its grid to this value
	/// and keeps the grid's current x and z.
	/// </summary>
	private Vector3 boostGridPosition;
	private Vector3 storeGridPosition;
	private Vector3 earnCoinGridPosition;
	
	//Facebook Grid...
	public GameObject facebookLikeGrid;
	
	public UIGrid earnGridPanel;
	
	private PlayerOnlineInformation playerOnlineInformation;
	
	public GameObject GameOverHUD;
	
	private UISprite topTextSprite;
	private UISlicedSprite boostButtonBackground_Sprite;
	private UISlicedSprite earncoinButtonBackground_Sprite;
	private UISlicedSprite storeButtonBackground_Sprite;
	
	//Progress bar variables...
	
	private float increaseCoinDoublerBarValue;
	private float increaseMagnetBarValue;
	private float increaseMultiplyerBarValue;
	private float increaseVicinityBarValue;

	// Use this for initialization
	void Start () {
		FlurryAndroid.onPageView();
		
		playerOnlineInformation=GameObject.Find("WelderexStore").GetComponent<PlayerOnlineInformation>();
		
		boostGridPosition=boostGridPanel.transform.position;
		storeGridPosition=storeGridPanel.transform.position;
		earnCoinGridPosition=earncoinGridPanel.transform.position;
		
		boostButtonBackground_Sprite=boostButton.GetComponentInChildren<UISlicedSprite>();
		earncoinButtonBackground_Sprite=earncoinButton.GetComponentInChildren<UISlicedSprite>();
		storeButtonBackground_Sprite=storeButton.GetComponentInChildren<UISlicedSprite>();
		
		storeInformation=GameObject.Find("WelderexManagement").GetComponent<StoreManagement>();
		
		topTextSprite= topText.GetComponent<UISprite>();
		
		// PlayerPrefs.GetString gives an empty string for an unset key, so the like entry stays
		// visible until facebook_LikeButtonClick has stored "Yes".
		if(PlayerPrefs.GetString("FacebookLiked").Equals("Yes")){
			facebookLikeGrid.SetActive(false);
			// Asks the grid to lay out its remaining children again, so the hidden entry leaves no
			// gap.
			earnGridPanel.repositionNow=true;
		}
	}

	// Update is called once per frame
	void Update () {
		// GetKey is true on every frame the key is held, so this runs repeatedly. Any Back_Handle
		// value other than the two below leaves the screen as it is.
		if (Input.GetKey("escape"))
		{
			if(PlayerPrefs.GetString("Back_Handle").Equals("Menu_HUD"))
				{
					_mainMenuHUD.SetActive(true);
					_scrollViewHUD.SetActive(false);
				
				}
			else if(PlayerPrefs.GetString("Back_Handle").Equals("GameOver_HUD"))
				{
					GameOverHUD.SetActive(true);
					_scrollViewHUD.SetActive(false);
				}
         }
	}
	
	void OnDisable(){
		
		// Each time this component is disabled, the "bun" preference is overwritten with
		// "bun_one".
		PlayerPrefs.SetString("bun","bun_one");
	}
	
	
	/////////////////// Buttons Functions.... MainFunctions...
	// Boost Button is pressed... set top text.... and position grids as according to the grid panel...
	
	void performBoostButtonOnClick(){
		
		// Snap the grid back to its Start height, mark only this tab as pressed and show only its
		// grid. The store and earn-coin handlers follow the same steps.
		boostGridPanel.transform.position=new Vector3(boostGridPanel.transform.position.x,boostGridPosition.y,boostGridPanel.transform.position.z);
		
		topTextSprite.spriteName="boost_text";
		
		boostButtonBackground_Sprite.spriteName="boost_pressed";
		earncoinButtonBackground_Sprite.spriteName="earncoin_normal";
		storeButtonBackground_Sprite.spriteName="store_normal";
		
		boostGridPanel.SetActive(true);
		earncoinGridPanel.SetActive(false);
		storeGridPanel.SetActive(false);
		
	}
	
	void performStoreButtonOnClick(){
		
		storeGridPanel.transform.position=new Vector3(storeGridPanel.transform.position.x,storeGridPosition.y,storeGridPanel.transform.position.z);
		
		topTextSprite.spriteName="store_text";
		
		boostButtonBackground_Sprite.spriteName="boost_normal";
		earncoinButtonBackground_Sprite.spriteName="earncoin_normal";
		storeButtonBackground_Sprite.spriteName="store_pressed";
		
		boostGridPanel.SetActive(false);
		earncoinGridPanel.SetActive(false);
		storeGridPanel.SetActive(true);
	}
	
	void performEarnCoinButtonOnClick(){
		
		earncoinGridPanel.transform.position=new Vector3(earncoinGridPanel.transform.position.x,earnCoinGridPosition.y,earncoinGridPanel.transform.position.z);

		topTextSprite.spriteName="earn_text";
		
		boostButtonBackground_Sprite.spriteName="boost_normal";
		earncoinButtonBackground_Sprite.spriteName="earncoin_pressed";
		storeButtonBackground_Sprite.spriteName="store_normal";
		
		boostGridPanel.SetActive(false);
		earncoinGridPanel.SetActive(true);
		storeGridPanel.SetActive(false);
	}
	
	
	/// <summary>
	/// Each buy handler logs an analytics event and passes the purchase straight to
	/// StoreManagement. This class does no checking of its own before the call.
	/// </summary>
	void coinDoubler_BuyButtonClick() {
		FlurryAndroid.logEvent("CoinDoublerBuyButtonClick");
		
		storeInformation.BuyCoinDoubler();
	}
	
	void magnet_BuyButtonClick(){
		FlurryAndroid.logEvent("MagnetBuyButtonClick");
		
		storeInformation.BuyMagnet();
	}
	
	void tornado_BuyButtonClick() {
		FlurryAndroid.logEvent("TornadoBuyButtonClick");
		
		storeInformation.BuyTornadoPower();
	}
	
	void multiplyer_BuyButtonClick(){
		FlurryAndroid.logEvent("MultiplyerBuyButtonClick");
		storeInformation.BuyMultiplier();
	}
	
	
	
	void saveMeKeys_BuyButtonClick(){
		FlurryAndroid.logEvent("BucketsOfCoinsBuyButtonClick");			
		storeInformation.BuySaveMeKeys();
	}
	
	void powerBooster_BuyButtonClick() {
		FlurryAndroid.logEvent("PowerBoosterBuyButtonClick");			
		storeInformation.BuyPowerBooster();
	}
	
	void jumboCoin_BuyButtonClick(){
		FlurryAndroid.logEvent("JumboCoinBuyButtonClick");			
		storeInformation.BuyJumboCoin();
	}
	
	void doubleJump_BuyButtonClick() {
		FlurryAndroid.logEvent("DoubleJumpBuyButtonClick");			
		storeInformation.BuyDoubleJump();
	}
	
	void twitter_LikeButtonClick() {
		FlurryAndroid.logEvent("FaceBookLikeButtonClick");
		Application.OpenURL("https://twitter.com/MelriLin");
	}
	
	
	void bagOfCoins_BuyButtonOnClick(){
		FlurryAndroid.logEvent("bagOfCoinsBuyButtonClick");			
		storeInformation.BuyBagOfCoins();
	}
	
	void stackOfCoins_BuyButtonClick(){
		FlurryAndroid.logEvent("StackOfCoinsBuyButtonClick");			
		storeInformation.BuyStackOfCoins();
	}
	
	void pileOfCoins_BuyButtonClick() {
		FlurryAndroid.logEvent("PileOfCoinsBuyButtonClick");			
		storeInformation.BuyPileOfCoins();
	}
	
	void pilesOfCoins_BuyButtonClick() {
		
		storeInformation.BuyPilesOfCoins();
	}
	
	/// <summary>
	/// Unlike escape, this always returns to the main menu, whatever Back_Handle holds.
	/// </summary>
	void homeButtonOnClick(){
		_mainMenuHUD.SetActive(true);
		_scrollViewHUD.SetActive(false);
	}
	
	
	
	public void facebook_LikeButtonClick(){
		FlurryAndroid.logEvent("FaceBookLikeButtonClick");
		// Only when online: open the page, request 500 MainCurrency through Welderex.IAP, then
		// hide the entry and save "Yes" at once, without waiting for HandleGiveVirtualCurrency.
		// When offline, nothing happens.
		if(playerOnlineInformation.IsPlayerOnline){
			Application.OpenURL("https://fanpage.example/pages/runner-game");
			Welderex.IAP.GiveCurrency(500,
	                           Welderex.Currency.MainCurrency,
	                           HandleGiveVirtualCurrency);
	
			facebookLikeGrid.SetActive(false);
			earnGridPanel.repositionNow=true;
			PlayerPrefs.SetString("FacebookLiked","Yes");
		}
		else if(!playerOnlineInformation.IsPlayerOnline){
		}
	}
	
	
	
	/// <summary>
	/// Static and marked MonoPInvokeCallback so it can be handed to native code as the GiveCurrency
	/// callback.
	/// </summary>
	[MonoPInvokeCallback(typeof(Welderex.Action))]
	public static void HandleGiveVirtualCurrency(bool success, Welderex.Error error,
                                          string itemID, 
                                          Welderex.Actions action) {
        if(success)
        {
        }
    }
}
