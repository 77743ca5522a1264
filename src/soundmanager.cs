/*
 * Plays non-looping click, win and lose clips through one AudioSource on a singleton that survives
 * scene loads. Each call swaps the source's clip, so a new sound cuts off the one before it.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class soundmanager :MonoBehaviour  {

	public static soundmanager instance;

	public AudioClip Click, WinSound, loseSound;
	AudioSource player;
	
	/// <summary>
	/// Only the first instance becomes instance and is kept across loads.
	/// </summary>
	void Awake()
	{
		if(instance == null)
		{
			instance = this;
			
			DontDestroyOnLoad(this);
		}
		else
		{
			Destroy(gameObject);
		}
		
		player = GetComponent<AudioSource>();
	}
	public void PlayClickSound(){
		

		player.clip = Click;
		player.loop = false;
		player.Play();
	}
	public void PlayWinSound(){
		
		
		player.clip = WinSound;
		player.loop = false;
		player.Play();
	}
	public void PlayLoseSound(){
		
		player.clip = loseSound;
		player.loop = false;
		player.Play();
	}
}
