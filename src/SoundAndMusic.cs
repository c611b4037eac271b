using UnityEngine;

/// <summary>
/// The shared audio root, reached as "S&amp;M", whose child 1 holds the SoundManager.
/// </summary>
public class SoundAndMusic : Singleton<SoundAndMusic> {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
