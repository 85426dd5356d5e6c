/*
 * Alternates the renderer's texture as a blink: slot 0 for 0.2 s, then slot 1 for 1 s, starting 1
 * s after Start. Each cancel method stops only one of the two scheduled steps.
 */
using UnityEngine;

public class PlayerTextureChanger : MonoBehaviour {
	
	public Texture[] PlayerTextures = new Texture[2];
	
	// Use this for initialization
	void Start () {
		Invoke("EyeBlinkOn",1);
	}
	public void EyeBlinkOn()
	{
		gameObject.renderer.material.mainTexture = PlayerTextures[0];
		Invoke("EyeBlinkOff",0.2f);
	}
	void EyeBlinkOff()
	{
		gameObject.renderer.material.mainTexture = PlayerTextures[1];
		Invoke("EyeBlinkOn",1f);
	}
	public void CencelBlinkOn()
	{
		CancelInvoke("EyeBlinkOn");
	}
	public void CencelBlinkOFF()
	{
		CancelInvoke("EyeBlinkOff");
	}
}
