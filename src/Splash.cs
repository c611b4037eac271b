/*
 * Starts the splash animation, plays the AudioSource three times and loads scene index 1 after 2.3
 * seconds; the two coroutines run side by side.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Splash : MonoBehaviour {

    public AudioClip Bubble;
	private bool SplashFlag;

    // Use this for initialization
    void Start()
    {
        GetComponent<Animator>().SetTrigger("Splash");

        StartCoroutine(SoundDelays());

		StartCoroutine(Delay());
    }

    /// <summary>
    /// Waits add up, so the sound plays at 0.1, 0.6 and 0.9 seconds.
    /// </summary>
    IEnumerator SoundDelays()
    {
        yield return new WaitForSeconds(0.1f);
        GetComponent<AudioSource>().Play();
        yield return new WaitForSeconds(0.5f);
        GetComponent<AudioSource>().Play();
        yield return new WaitForSeconds(0.3f);
        GetComponent<AudioSource>().Play();
    }

    IEnumerator Delay()
    {
        yield return new WaitForSeconds(2.3f);
        Application.LoadLevel(1);
    }
    }
