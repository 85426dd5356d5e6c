/*
 * Runs a timed image sequence. One second after start, Image_One fades to full opacity. Then,
 * every two seconds, the next step fades one image to transparent, in the order Image_One,
 * Image_Two, Image_Three and Image_Four, each fade taking one second.
 */
using UnityEngine;

public class FadeInOut : MonoBehaviour {

	public GameObject Image_One;
	public GameObject Image_Two;
	public GameObject Image_Three;
	public GameObject Image_Four;


	// Use this for initialization
	void Start () 
	{
		Invoke("FadeIn_First",1f);

	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	void FadeIn_First()
	{
		TweenColor.Begin(Image_One,1.0f,new Color(1.0f,1.0f,1.0f,1.0f));
		Invoke("FadeIn_Second",2f);
	}

	void FadeIn_Second()
	{
		TweenColor.Begin(Image_One,1.0f,new Color(1.0f,1.0f,1.0f,0.0f));
		Invoke("FadeIn_Third",2f);
	}

	void FadeIn_Third()
	{
		TweenColor.Begin(Image_Two,1.0f,new Color(1.0f,1.0f,1.0f,0.0f));
		Invoke("FadeIn_Four",2f);
		
	}
	
	void FadeIn_Four()
	{
		TweenColor.Begin(Image_Three,1.0f,new Color(1.0f,1.0f,1.0f,0.0f));
		Invoke("FadeIn_Five",2f);
		
	}

	void FadeIn_Five()
	{
		TweenColor.Begin(Image_Four,1.0f,new Color(1.0f,1.0f,1.0f,0.0f));
		
	}

	void FadeIn_Six()
	{
		TweenColor.Begin(Image_Four,1.0f,new Color(1.0f,1.0f,1.0f,1.0f));
		
	}
}
