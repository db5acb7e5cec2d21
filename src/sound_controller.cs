/*
 * Button handlers that toggle sound and music. Each flips a private flag, enables or disables the
 * matching component, and shows an "off" indicator while muted.
 */
using UnityEngine;

public class sound_controller : MonoBehaviour {


	public AudioSource bgmusic;
	public AudioListener Listener_sound;

	public GameObject music_slice_off;
	public GameObject sound_slice_off;



	private bool sound_on = true;
	private bool music_on = true;




	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void sound()
	{
		// Both flags start true, so the first press mutes.
		sound_on=!sound_on;
		
		if (sound_on)
		{
			// Turning the AudioListener on or off affects all heard audio, not only effects.
			Listener_sound.enabled = true;
			sound_slice_off.SetActive(false);
		}
		else
		{
			Listener_sound.enabled = false;
			sound_slice_off.SetActive(true);
		}
			
	}

	public void Music_on_off()
	{
		music_on = !music_on;
		
		if (music_on)
		{
			// Disabling the AudioSource component stops the background music.
			bgmusic.enabled= true;
			music_slice_off.SetActive(false);
		}
		else
		{
			bgmusic.enabled = false;
			music_slice_off.SetActive(true);
		}
	}
}
