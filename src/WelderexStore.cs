/*
 * Loads the Welderex store catalogue at startup and sorts it into static fields that other code
 * can read. Start creates the lists and requests currencies and goods. Each native callback
 * converts its array and starts a coroutine on the static instance, which copies the items into a
 * private list and then sorts them. Currencies go by title into four single fields, and goods go
 * by main category into per-category lists plus one single item. Separately, the test scene loads
 * 8.9 seconds after Start, whether or not the catalogue has arrived.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WelderexStore : MonoBehaviour {
	List<Welderex.VirtualCurrency> virtualCurrencyList;
	List<Welderex.VirtualGood> virtualGoodList;
	
	/// <summary>
	/// Set in Start so the static native callbacks can start coroutines on this object.
	/// </summary>
	static WelderexStore instance = null;
	
	
	// Virtual Currencies
	[HideInInspector]
	public static Welderex.VirtualCurrency bagOfCoins;
	public static Welderex.VirtualCurrency stackOfCoins;
	public static Welderex.VirtualCurrency pileOfCoins;
	public static Welderex.VirtualCurrency pilesOfCoins;
	
	// Virtual Goods List
	public static List<Welderex.VirtualGood> coinDoublers;
	public static List<Welderex.VirtualGood> magnets;
	public static List<Welderex.VirtualGood> tornadoPowers;
	public static List<Welderex.VirtualGood> multipliers;
	public static List<Welderex.VirtualGood> powerBoosters;
	public static List<Welderex.VirtualGood> jumboCoins;
	public static List<Welderex.VirtualGood> doubleJumps;
	
	// Singles
	public static Welderex.VirtualGood save_me_keys;
	
	bool gameSceneLoaded;
	#region Start, Update

	// Use this for initialization
	void Start ()
	{
		instance = this;
		// Kept across scene loads so coroutines still running here are not stopped when the test
		// scene loads.
		DontDestroyOnLoad(this.gameObject);

		virtualGoodList = new List<Welderex.VirtualGood>();
		virtualCurrencyList = new List<Welderex.VirtualCurrency>();

		coinDoublers = new List<Welderex.VirtualGood>();
		magnets = new List<Welderex.VirtualGood>();
		tornadoPowers = new List<Welderex.VirtualGood>();
		multipliers = new List<Welderex.VirtualGood>();
		powerBoosters = new List<Welderex.VirtualGood>();
		jumboCoins = new List<Welderex.VirtualGood>();
		doubleJumps = new List<Welderex.VirtualGood>();

		// The lists must exist before this call, since the callbacks add to them.
		InitializeWelderex();
		
		StartCoroutine(LoadNextScene());
	}

	IEnumerator LoadNextScene()
	{
		yield return new WaitForSeconds(8.9f);
		Application.LoadLevel("test");
	}

	#endregion

	#region Virtual Currency and Virtual Goods

	public void InitializeWelderex()
	{
		Welderex.IAP.GetVirtualCurrencies(HandleGetVirtualCurrencies);
		Welderex.IAP.GetVirtualGoods(Welderex.VirtualGoodType.All, HandleGetVirtualGoods);
	}
	
	void Update()
	{
		
	}

	[MonoPInvokeCallback(typeof(Welderex.VirtualCurrency.GetVirtualCurrencyArrayFinished))]
	private static void HandleGetVirtualCurrencies(bool success, Welderex.Error error, Welderex.VirtualCurrency.VirtualCurrencyArray virtualCurrencyPtr) 
	{
		// On failure nothing is loaded, and the static currency fields stay as they were.
		if (success)
		{
			// The items are copied into the list field by LoadVirtualCurrencies.
			var virtualCurrencies = Welderex.VirtualCurrency.GetVirtualCurrencyArray(virtualCurrencyPtr);	
			instance.StartCoroutine(instance.LoadVirtualCurrencies(virtualCurrencies));
		}
		else
		{
			
		}
	}

	IEnumerator LoadVirtualCurrencies(Welderex.VirtualCurrency[] virtualCurrencies)
	{
		foreach(Welderex.VirtualCurrency virtualCurrency in virtualCurrencies)
		{
			virtualCurrencyList.Add(virtualCurrency);
		}
		
		InitializeVirtualCurrencies();
		yield return null;
	}
	
	[MonoPInvokeCallback(typeof(Welderex.VirtualGood.GetVirtualGoodArrayFinished))]
	private static void HandleGetVirtualGoods(bool success, Welderex.Error error, Welderex.VirtualGood.VirtualGoodArray virtualGoodPtr) 
	{
		if (success)
		{
			var virtualGoods = Welderex.VirtualGood.GetVirtualGoodArray(virtualGoodPtr);	
			instance.StartCoroutine(instance.LoadVirtualGoods(virtualGoods));
		}
	}

	IEnumerator LoadVirtualGoods(Welderex.VirtualGood[] virtualGoods)
	{
		foreach(Welderex.VirtualGood virtualGood in virtualGoods)
		{
			virtualGoodList.Add(virtualGood);
		}
		
		StartCoroutine(InitializeVirtualGoods());
		yield return null;
	}
	
	#endregion
	
	void InitializeVirtualCurrencies()
	{
		foreach(Welderex.VirtualCurrency node in virtualCurrencyList)
         {
			 string name = node.VirtualCurrencyTitle.ToString();
             // Titles are matched exactly, and the item titled BucketOfCoins goes to pilesOfCoins.
             // A later item with the same title overwrites an earlier one.
             if(name.Equals("StackOfCoins"))	
			 {
				 stackOfCoins = node;
			 }
			 if(name.Equals("BagOfCoins"))
			 {
			 	bagOfCoins = node;
			 }	
			 if(name.Equals("PileOfCoins"))	
			 {
			 	pileOfCoins = node;
			 }
			 if(name.Equals("BucketOfCoins"))
			 {
			 	pilesOfCoins = node;
			 }
         }
	}
	
	IEnumerator InitializeVirtualGoods()
	{
		// Waits one second before sorting, then 0.05 seconds per item, so with 20 goods the lists
		// fill over about two seconds.
		yield return new WaitForSeconds(1f);
		foreach(Welderex.VirtualGood node in virtualGoodList)
		{
			string category = node.VirtualGoodMainCategory.VirtualGoodCategoryName.ToString();	
			
			if(category.Equals("CoinDoubler"))
			{
				coinDoublers.Add(node);
			}
			else if(category.Equals("Magnet"))
			{
				magnets.Add(node);
			}
			else if(category.Equals("TornadoPower"))
			{
				tornadoPowers.Add(node);
			}
			// Each item pauses here between the two groups of category checks. A category matches
			// at most one name, so each good is added at most once.
			yield return new WaitForSeconds(0.05f);
			
			if(category.Equals("DoubleMultiplier"))
			{
				multipliers.Add(node);
			}
			else if(category.Equals("PowerBooster"))
			{
				powerBoosters.Add(node);
			}
			else if(category.Equals("Life Savers"))
			{
				// Only one item is kept for the "Life Savers" category, and a later one replaces
				// it.
				save_me_keys = node;
			}
			else if(category.Equals("JumboCoin"))
			{
				jumboCoins.Add(node);
			}
			else if(category.Equals("DoubleJump"))
			{
				doubleJumps.Add(node);
			}

		}
	}
}
