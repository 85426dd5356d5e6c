/*
 * Handles an obstacle leaving camera view. A barricade whose parent is already inactive switches
 * off the whole parent tree, and any other object switches itself off. Barricade meshes and the
 * stone end texture are then reset to the assigned originals, so the next use starts with its
 * first look.
 */
using UnityEngine;

public class DeactivateEnemyScript : MonoBehaviour {
	
	public Mesh barrigadeOriginalMesh;
	public Mesh barrigadeSmallOriginalMesh;
	public Texture stoneOriginalTexture;
	
	
	void OnBecameInvisible() {
		
		if((gameObject.name.Equals("barricade_new") || gameObject.name.Equals("barricade_small")) && !transform.parent.gameObject.activeSelf){
			transform.parent.gameObject.SetActiveRecursively(false);
		}else{
			if(gameObject.active == true ){
				gameObject.active = false;
			}
		}
		if(gameObject.name.Equals("barricade_small")){
			gameObject.GetComponent<MeshFilter>().mesh = barrigadeSmallOriginalMesh;
		}
		 
		if(gameObject.name.Equals("barricade_new")){	
			gameObject.GetComponent<MeshFilter>().mesh = barrigadeOriginalMesh;
		}
		
		if(gameObject.name.Equals("Obstacle_stoneEnd")){
			transform.FindChild("stone_mesh").gameObject.renderer.material.mainTexture = stoneOriginalTexture;
		}
	}
}
