/*
 * Keeps the menu's music and sound toggles in sync with the "Music" and "Sound" PlayerPrefs, where
 * 1 means on. On load it also starts one of two menu tracks at random. Each toggle press plays a
 * click, flips the stored value and swaps which of two Images is shown. OpenScene plays the same
 * click before loading a level.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuController : MonoBehaviour
{

    public bool soundIsActive, musicIsActive;
    public GameObject soundPassiveObject, musicPassiveObject;


    // Use this for initialization
    void Awake()
    {
        // This runs in Awake, before any Start. When Menu is in the same scene, this still sees
        // "First" as 0 on first launch, before Menu.Start sets it to 1.
        if (PlayerPrefs.GetInt("First") == 0)
        {
            PlayerPrefs.SetInt("Music", 1);
            PlayerPrefs.SetInt("Sound", 1);
        }

        if (GameObject.Find("MusicManager") != null)
        {
            // The integer overload of Random.Range excludes its upper bound and returns 0 or 1, so
            // each track has an even chance.
            if (Random.Range(0, 2) % 2 == 0)
            {
                GameObject.Find("MusicManager").GetComponent<MusicManager>().PlaySound(0);
            }
            else
            {
                GameObject.Find("MusicManager").GetComponent<MusicManager>().PlaySound(1);
            }
        }
    }

    void Start()
    {
        if (PlayerPrefs.GetInt("Music") == 1)
        {
            musicIsActive = true;
        }
        else
        {
            musicIsActive = false;
        }

        if (PlayerPrefs.GetInt("Sound") == 1)
        {
            soundIsActive = true;
        }
        else
        {
            soundIsActive = false;
        }
        CheckMusic();
        CheckSound();
    }

    void Update()
    {

    }

    public void OpenScene(string levelName)
    {
        if (GameObject.Find("S&M"))
        {
            // The click comes from the SoundManager on the second child of the "S&M" object. The
            // lookup is skipped when that object doesn't exist.
            GameObject.Find("S&M").transform.GetChild(1).GetComponent<SoundManager>().PlaySound(0);
        }
        Application.LoadLevel(levelName);
    }

    private void CheckMusic()
    {
        // On shows the Image on the passive object's parent and hides the passive object's own
        // Image. Off swaps them.
        if (musicIsActive)
        {
            musicPassiveObject.transform.parent.gameObject.GetComponent<Image>().enabled = true;
            musicPassiveObject.GetComponent<Image>().enabled = false;
        }
        else
        {
            musicPassiveObject.GetComponent<Image>().enabled = true;
            musicPassiveObject.transform.parent.gameObject.GetComponent<Image>().enabled = false;
        }
    }

    private void CheckSound()
    {
        if (soundIsActive)
        {
            soundPassiveObject.transform.parent.gameObject.GetComponent<Image>().enabled = true;
            soundPassiveObject.GetComponent<Image>().enabled = false;
        }
        else
        {
            soundPassiveObject.transform.parent.gameObject.GetComponent<Image>().enabled = false;
            soundPassiveObject.GetComponent<Image>().enabled = true;
        }
    }

    public void ChangeMusicSetting()
    {
        if (GameObject.Find("S&M"))
        {
            GameObject.Find("S&M").transform.GetChild(1).GetComponent<SoundManager>().PlaySound(0);
        }
        // Any stored value other than 1, including a missing key, counts as off here and is
        // switched to 1.
        if (PlayerPrefs.GetInt("Music") == 1)
        {
            PlayerPrefs.SetInt("Music", 0);
            musicIsActive = false;
        }
        else
        {
            PlayerPrefs.SetInt("Music", 1);
            musicIsActive = true;
        }
        CheckMusic();
    }

    public void ChangeSoundSetting()
    {
        if (GameObject.Find("S&M"))
        {
            GameObject.Find("S&M").transform.GetChild(1).GetComponent<SoundManager>().PlaySound(0);
        }
        if (PlayerPrefs.GetInt("Sound") == 1)
        {
            PlayerPrefs.SetInt("Sound", 0);
            soundIsActive = false;
        }
        else
        {
            PlayerPrefs.SetInt("Sound", 1);
            soundIsActive = true;
        }
        CheckSound();
    }
}
