/*
 * Plays effect clips from sounds on the object's AudioSource, but only while the "Sound"
 * PlayerPrefs value is 1, which FixedUpdate copies into isSoundActive every physics step.
 */
using UnityEngine;

public class OtherSounds : MonoBehaviour {

	public AudioClip[] sounds;
	public bool isSoundActive;

	// Use this for initialization
	void Start () {
		
	}

	public void PlaySound(int soundId)
	{
		if (isSoundActive)
		{
			GetComponent<AudioSource>().Stop();
			GetComponent<AudioSource>().clip = sounds[soundId];
			GetComponent<AudioSource>().Play();
		}
	}

	// Update is called once per frame
	void FixedUpdate () {
		if (PlayerPrefs.GetInt("Sound") == 1)
		{
			isSoundActive = true;
		}
		else
		{
			isSoundActive = false;
		}
	}
}
