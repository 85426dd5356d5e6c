/*
 * Turns off physics contact between 23 fixed pairs of layers on Start.
 * Physics.IgnoreLayerCollision changes a global setting, so this affects the whole scene, not just
 * this object.
 */
using UnityEngine;

public class IgnoreCollisionScript : MonoBehaviour {

    // Use this for initialization
    void Start()
    {
        // Each pair works both ways, so (15, 13) and (13, 15) are the same setting. Pair (11, 14)
        // is also switched back on by IgnoreCollisionsFalse in PlayerScript and PlayerEventScript,
        // so its final value depends on which call runs last.
        Physics.IgnoreLayerCollision(11, 13, true);
        Physics.IgnoreLayerCollision(15, 13, true);
        Physics.IgnoreLayerCollision(15, 21, true);
        Physics.IgnoreLayerCollision(15, 20, true);
        Physics.IgnoreLayerCollision(16, 13, true);
        Physics.IgnoreLayerCollision(16, 21, true);
        Physics.IgnoreLayerCollision(16, 20, true);
        Physics.IgnoreLayerCollision(15, 14, true);
        Physics.IgnoreLayerCollision(15, 18, true);
        Physics.IgnoreLayerCollision(15, 19, true);
        Physics.IgnoreLayerCollision(15, 17, true);
        Physics.IgnoreLayerCollision(15, 10, true);
        Physics.IgnoreLayerCollision(16, 17, true);
        Physics.IgnoreLayerCollision(16, 10, true);
        Physics.IgnoreLayerCollision(16, 14, true);
        Physics.IgnoreLayerCollision(16, 18, true);
        Physics.IgnoreLayerCollision(11, 14, true);
        Physics.IgnoreLayerCollision(13, 17, true);
        Physics.IgnoreLayerCollision(13, 10, true);
        Physics.IgnoreLayerCollision(24, 17, true);
        Physics.IgnoreLayerCollision(11, 25, true);
        Physics.IgnoreLayerCollision(15, 25, true);
        Physics.IgnoreLayerCollision(24, 25, true);
    }
}
