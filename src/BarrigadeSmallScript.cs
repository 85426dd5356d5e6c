/*
 * Hit response for the small barricade: the mesh filter takes the hit mesh, then the particle
 * prefab spawns 8 units up and 4 along z, turned 180 degrees.
 */
using UnityEngine;

public class BarrigadeSmallScript : MonoBehaviour {
	
	public Mesh barrigadeSmallHit; //mesh reffrence
	public GameObject barrigadeSmallHitParticleEffect; //particle reffrence

	public void BarrigadeSmallHit () {
		GetComponent<MeshFilter>().mesh = barrigadeSmallHit;
		
		Instantiate(barrigadeSmallHitParticleEffect, new Vector3(gameObject.transform.position.x, gameObject.transform.position.y + 8f, gameObject.transform.position.z + 4.0f), Quaternion.Euler(0, 180, 0));
	}
}
