/*
 * Runs the winter-to-summer half of the theme cycle. ChangeThemeWinter arms ForVisible and, 30
 * seconds later, re-arms BgTextureChanger on bg, closing the loop. Once armed, coming into view
 * swaps bgWinter2 back to bg2; leaving view then hides this renderer, shows bg and switches snow
 * particles off and light particles on.
 */
using UnityEngine;

public class BgTextureChangerNew : MonoBehaviour {
	
	bool ForVisible=false;
	bool ForInvisbl;
	
	

	void  OnBecameVisible () {	
		if(ForVisible)
		{
			ForInvisbl=true;
			ForVisible=false;
			gameObject.transform.parent.FindChild("bgWinter2").gameObject.renderer.enabled=false;
			gameObject.transform.parent.FindChild("bg2").gameObject.renderer.enabled=true;
			
		}
	}
	void  OnBecameInvisible () {
		if(ForInvisbl)
		{
			ForInvisbl=false;
			gameObject.transform.renderer.enabled=false;
			gameObject.transform.parent.FindChild("bg").gameObject.renderer.enabled=true;
			gameObject.transform.root.transform.FindChild("SnowParticle").gameObject.SetActive(false);
			gameObject.transform.root.transform.FindChild("lightParticle").gameObject.SetActive(true);		
		}
	}
	public void ChangeThemeWinter()
	{
		ForVisible=true;
		Invoke("ForSummerTheme",30);
	}
		public void ChangeTheme()
	{
		ForVisible=true;
	}
	
	void ForSummerTheme(){
		gameObject.transform.parent.FindChild("bg").gameObject.GetComponent<BgTextureChanger>().ChangeThemeSummer();
	}
	
	   
}
