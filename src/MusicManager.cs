/*
 * Keeps the object's AudioSource in step with the "Music" setting in PlayerPrefs and swaps clips
 * on request. FixedUpdate polls the setting every physics step, starts or stops playback to match,
 * and mirrors it into isMusicActive, which PlaySound checks before it changes clips.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour {

    public AudioClip[] musics;
    public bool isMusicActive;

	// Use this for initialization
	void Start () {
		
	}

    /// <summary>
    /// soundId indexes musics; while music is off the call is ignored and the clip is left as it
    /// was.
    /// </summary>
    public void PlaySound(int soundId)
    {
        if (isMusicActive)
        {
            GetComponent<AudioSource>().Stop();
            GetComponent<AudioSource>().clip = musics[soundId];
            GetComponent<AudioSource>().Play();
        }
    }

    // Update is called once per frame
    void FixedUpdate () {
		// Any stored value other than 1 counts as music off, including the 0 returned when the key
		// was never saved.
		if (PlayerPrefs.GetInt("Music") == 1)
        {
            if (GetComponent<AudioSource>().isPlaying == false)
            {
                GetComponent<AudioSource>().Play();
            }
            isMusicActive = true;
        }
        else
        {
            if (GetComponent<AudioSource>().isPlaying == true)
            {
                GetComponent<AudioSource>().Stop();
            }
            isMusicActive = false;
        }
	}
}
