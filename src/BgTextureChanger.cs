/*
 * Runs the summer-to-winter half of a background theme cycle. A second after Start it arms
 * ForVisible; the next time this renderer comes into view it swaps sibling bg2 for bgWinter2, and
 * when it then leaves view it hides itself, shows bgWinter1, trades light particles for snow and,
 * 25 seconds later, arms BgTextureChangerNew on bgWinter1. Each flag clears as it fires.
 */
using UnityEngine;

public class BgTextureChanger : MonoBehaviour {
	
	bool ForVisible;
	bool ForInvisbl;
	bool ForVisibleNext;
	bool ForInvisblNext;
	
	public bool ChangeThemeBool;
	// Use this for initialization
	void Start () {
		
		Invoke("ChangeThemeSummer",1);
	}
	
	 void  OnBecameVisible () {	
		if(ForVisible)
		{
			ForVisible=false;
			ForInvisbl=true;
			gameObject.transform.parent.FindChild("bg2").gameObject.renderer.enabled=false;
			gameObject.transform.parent.FindChild("bgWinter2").gameObject.renderer.enabled=true;
			
		}
	}
	void  OnBecameInvisible () {
		if(ForInvisbl)
		{
			ForInvisbl=false;
			gameObject.transform.renderer.enabled=false;
			gameObject.transform.parent.FindChild("bgWinter1").gameObject.renderer.enabled=true;
			gameObject.transform.root.transform.FindChild("lightParticle").gameObject.SetActive(false);
			gameObject.transform.root.transform.FindChild("SnowParticle").gameObject.SetActive(true);		
			Invoke("ChangeSecTheme",25);
		}
	}
	
	public void ChangeThemeSummer()
	{
		ForVisible=true;
	}
	void ChangeSecTheme()
	{
		gameObject.transform.parent.FindChild("bgWinter1").gameObject.GetComponent<BgTextureChangerNew>().ChangeThemeWinter();
	}
}
