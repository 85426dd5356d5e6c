/*
 * A public array of spawn-point objects, sized three by default and settable from the inspector.
 */
using UnityEngine;

public class GetSapwonPointForPower : MonoBehaviour {
    public GameObject[] powerSpawnPointArray = new GameObject[3];
}
