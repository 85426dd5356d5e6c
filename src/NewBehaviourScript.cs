/*
 * Switches between three menu tabs: boosts, earn coins and store. Each perform method shows one
 * grid panel and hides the other two, and gives its own button the pressed sprite while the other
 * two get their normal sprites, so after any call exactly one tab looks pressed and one panel is
 * visible. Start must run first, since these methods use the sprites it caches.
 */
using UnityEngine;

public class NewBehaviourScript : MonoBehaviour {
	
	public GameObject boostGridPanel;
	public GameObject storeGridPanel;
	public GameObject earncoinGridPanel;
	public GameObject boostButton;
	public GameObject earncoinButton;
	public GameObject storeButton;
	
	
	/// <summary>
	/// Background sprites of the three buttons; changing spriteName is how the pressed look is
	/// shown.
	/// </summary>
	private UISlicedSprite boostButtonBackground_Sprite;
	private UISlicedSprite earncoinButtonBackground_Sprite;
	private UISlicedSprite storeButtonBackground_Sprite;
	
	// Use this for initialization
	void Start () 
	{
		// GetComponentInChildren checks the button itself first, then its children, and returns
		// the first UISlicedSprite found.
		boostButtonBackground_Sprite = boostButton.GetComponentInChildren<UISlicedSprite>();
        earncoinButtonBackground_Sprite = earncoinButton.GetComponentInChildren<UISlicedSprite>();
        storeButtonBackground_Sprite = storeButton.GetComponentInChildren<UISlicedSprite>();		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	private void performBoostButtonOnClick()
	{
		boostButtonBackground_Sprite.spriteName = "boosts_pressed";
		earncoinButtonBackground_Sprite.spriteName = "earn_coin";
		storeButtonBackground_Sprite.spriteName = "store";
		
		boostGridPanel.SetActive(true);
		earncoinGridPanel.SetActive(false);
		storeGridPanel.SetActive(false);
	}
	
	
	private void performEarnCoinButtonOnClick()
	{
		earncoinButtonBackground_Sprite.spriteName = "earn_coinpressed";
		boostButtonBackground_Sprite.spriteName = "boosta_normal";
		storeButtonBackground_Sprite.spriteName = "store";
		
		boostGridPanel.SetActive(false);
		earncoinGridPanel.SetActive(true);
		storeGridPanel.SetActive(false);
	}
	
	private void performStoreButtonOnClick()
	{
		earncoinButtonBackground_Sprite.spriteName = "earn_coin";
		boostButtonBackground_Sprite.spriteName = "boosta_normal";
		storeButtonBackground_Sprite.spriteName = "store_pressed";
		
		boostGridPanel.SetActive(false);
		earncoinGridPanel.SetActive(false);
		storeGridPanel.SetActive(true);
	}
	
	private void OnButtonClick1() 
	{
    }

    private void OnButtonClick2() 
	{
    }
}
