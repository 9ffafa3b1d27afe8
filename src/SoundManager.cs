using UnityEngine;

public class SoundManager
{
	public static void PlayEffect(AudioSource source)
	{
		source.Play();
	}
}
