/*
 * Plays the warning, checkpoint and death clips as one-shots through this GameObject's
 * AudioSource.
 */
using UnityEngine;

public class SoundController : Singleton<SoundController> 
{
	public AudioClip warningSound;
	public AudioClip checkpointSound;
	public AudioClip deathSound;

	private AudioSource source;

	void Awake () 
	{
		// Cached once here, so a Play call made before Awake finds source still null.
		source = GetComponent<AudioSource>();
	}

	public void PlayWarningSound()
	{
		source.PlayOneShot(warningSound);
	}

	public void PlayCheckpointSound()
	{
		source.PlayOneShot(checkpointSound);
	}

	public void PlayDeathSound()
	{
		source.PlayOneShot(deathSound);
	}
}
