/*
 * Main menu buttons for play and store, plus first-launch setup of the stored unit stats.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Menu : MonoBehaviour {

    public Button Settings;
    public Button Play;
    public Button SoundActive;
    public Button SoundPassive;
    public int SoundActivate;
    public GameObject SoundAndMusic;
    private int Music;
    private int Effects;
    private int LeftHand;

    public void PlayButton()
    {
        StartCoroutine(StartGame());
    }

    public void Store()
    {
        Application.LoadLevel("Store");
    }

    /// <summary>
    /// PlayButton goes through this coroutine so the "Levels" load happens 0.1 s after the press.
    /// </summary>
    private IEnumerator StartGame()
    {
        yield return new WaitForSeconds(0.1f);
        Application.LoadLevel("Levels");
    }

    /// <summary>
    /// Writes the default hit points and rates for the four unit types into PlayerPrefs,
    /// overwriting any stored values.
    /// </summary>
    public void ResetPrefabs()
    {

        PlayerPrefs.SetInt("Unit1_HP", 10);
        PlayerPrefs.SetFloat("Unit1_RATE", 3f);
        PlayerPrefs.SetInt("Unit2_HP", 12);
        PlayerPrefs.SetFloat("Unit2_RATE", 4f);
        PlayerPrefs.SetInt("Unit3_HP", 16);
        PlayerPrefs.SetFloat("Unit3_RATE", 3f);
        PlayerPrefs.SetInt("Unit4_HP", 20);
        PlayerPrefs.SetFloat("Unit4_RATE", 4f);
    }

    void Start()
    {
        // GetInt returns 0 for a missing key, so this branch runs only on first launch, until
        // "First" is set to 1.
        if (PlayerPrefs.GetInt("First") == 0)
        {
            PlayerPrefs.SetInt("First", 1);
            ResetPrefabs();
        }
    }

    void Update () {

    }

}
