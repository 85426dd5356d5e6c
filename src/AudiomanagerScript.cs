/*
 * Plays one-shot sound effects on this object's AudioSource, each method tied to a fixed
 * MyAudioClip slot; JumpSound reads slot 6, so the array needs seven entries.
 */
using UnityEngine;

public class AudiomanagerScript : MonoBehaviour {
	
	public AudioClip[] MyAudioClip=new AudioClip[7];
	
		public void CoinSound()
	{
		audio.PlayOneShot(MyAudioClip[0]);
	}
	
	public void CollisionSound()
	{
		audio.PlayOneShot(MyAudioClip[1]);
	}
	
	public void PowerSound()
	{
		audio.PlayOneShot(MyAudioClip[2]);
	}
	
	public void HitSound()
	{
		audio.PlayOneShot(MyAudioClip[3]);
	}
	
	public void JumpSound()
	{
		audio.PlayOneShot(MyAudioClip[6]);
	}
	public void GameOverSound()
	{
		audio.PlayOneShot(MyAudioClip[4]);
	}
}
