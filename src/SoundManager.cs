/*
 * Plays effect clips from sounds on the object's AudioSource by index. FixedUpdate copies the
 * "Sound" PlayerPrefs flag into isSoundActive every physics step, and PlaySound does nothing while
 * that flag is false.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

    public AudioClip[] sounds;
    public bool isSoundActive;

	// Use this for initialization
	void Start () {
		
	}

    public void PlaySound(int soundId)
    {
        if (isSoundActive)
        {
            // Stopping first restarts playback with the new clip even if another effect is still
            // sounding.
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
