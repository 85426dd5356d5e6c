/*
 * Swaps the barricade to its hit mesh and spawns the hit particle effect 8 units above it and 4
 * units further along z, turned 180 degrees about y.
 */
using UnityEngine;

public class BarrigadeScript : MonoBehaviour {
	
	public Mesh barrigadeHit; //mesh reffrence
	public GameObject barrigadeHitParticleEffect; //particle reffrence

	public void BarrigadeHit () {
		GetComponent<MeshFilter>().mesh = barrigadeHit;
		
		Instantiate(barrigadeHitParticleEffect, new Vector3(gameObject.transform.position.x, gameObject.transform.position.y + 8f, gameObject.transform.position.z + 4.0f), Quaternion.Euler(0, 180, 0));
	}

}
