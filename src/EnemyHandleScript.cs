/*
 * Declares only a private spawn-point transform, and no method reads it.
 */
using UnityEngine;

public class EnemyHandleScript : MonoBehaviour {
	
	private Transform targetSpawnPoint;
}
