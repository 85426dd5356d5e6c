/*
 * Raises a flag when this object's renderer becomes visible; readers clear it.
 */
using UnityEngine;

public class CubicalScript : MonoBehaviour {

	bool createNewTerrain;
	public bool CreateNewTerrain
	{
		set{createNewTerrain = value;}
		get{return createNewTerrain;}
	}
	
	void OnBecameVisible()
	{
		createNewTerrain = true;
	}
}
