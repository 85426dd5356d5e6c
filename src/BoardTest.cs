/*
 * Writes "Hi" to this object's TextMesh while the left mouse button is held.
 */
using UnityEngine;

public class BoardTest : MonoBehaviour 
{
	void Start () 
	{
		
	}
	
	
	void Update () 
	{
		if(Input.GetMouseButton(0))
		{
		Debug.Log("Board shud update");
		GetComponent<TextMesh>().text ="Hi";
		}
	}
}
