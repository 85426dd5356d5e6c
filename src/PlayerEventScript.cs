/*
 * Gives PlayerScript hooks on the child that holds the player mesh: stopping or restarting the
 * parent's run, handing controls back, and blinking the mesh after a hit. ReduceSpeed starts the
 * blink, in which OffMeshRenderer and OnMeshRenderer schedule each other with zero delay so the
 * renderer keeps toggling. After two seconds StopRender cancels both, shows the mesh and clears
 * the parent's hitwithObstacle flag, so OnTriggerEnter counts hits again.
 */
using UnityEngine;
using System.Collections;

public class PlayerEventScript : MonoBehaviour {
    
    PlayerScript player;
    GameObject PlyerMesh;
	void Start()
	{
		player = transform.parent.gameObject.GetComponent<PlayerScript>();
        PlyerMesh = transform.FindChild("polySurface1").gameObject;
        IgnoreCollisionsFalse();
	}
	public void ReduceSpeed()
	{
        Invoke("OffMeshRenderer",0);
		StartCoroutine(OnOffTime());
	}
	
	public void StopPlayer()
	{
		player.PlayerMoveDirectionX = 0;
	}
    public void KIDGETUP()
    {
        // -1 gives a slow creep toward -x while the get-up clip plays. ResumeSpeed then sets
        // TriggerSpeed, and the next Update restores the full run speed.
        player.PlayerMoveDirectionX = -1;
        player.myAnim.CrossFade("KidGetUp",0.08f);
    }
	public void ResumeSpeed()
	{
		player.AllowControls = true;
		player.TriggerSpeed = true;
        // Switches back on the player's layer contacts that PlayerScript.IgnoreCollisions turned
        // off on the hit.
        IgnoreCollisionsFalse();
	}
    public void KIDGETUP2()
    {
        player.PlayerMoveDirectionX = -1;
        player.myAnim.CrossFade("KidGetUp1",0);
    }
    public void OffMeshRenderer()
    {
        Invoke("OnMeshRenderer",0);
        PlyerMesh.renderer.enabled = false;
    }
    void OnMeshRenderer()
    {
        PlyerMesh.renderer.enabled = true;
        Invoke("OffMeshRenderer",0);
    }
    void StopRender()
    {
        // Both must be cancelled, because whichever of the pair is pending would otherwise restart
        // the loop.
        CancelInvoke("OffMeshRenderer");
        CancelInvoke("OnMeshRenderer");
        PlyerMesh.renderer.enabled = true;
        player.hitwithObstacle = false;
    }
    IEnumerator OnOffTime()
    {
        yield return new WaitForSeconds(2);
        StopRender();
   }
	
	public void IgnoreCollisionsFalse()
	{
		Physics.IgnoreLayerCollision(11, 26, false);
		Physics.IgnoreLayerCollision(10, 11, false);
		Physics.IgnoreLayerCollision(11, 14, false);
		Physics.IgnoreLayerCollision(11, 22, false);
		Physics.IgnoreLayerCollision(11, 17, false);	
		Physics.IgnoreLayerCollision(11, 27, false);
	}
}
