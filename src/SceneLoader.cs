/*
 * Starts scene changes from buttons by playing a click sound and handing the scene name to the
 * Loading overlay. In a level scene it also logs a "Levels" screen view to Google Analytics.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;


public class SceneLoader : MonoBehaviour
{

    public GameObject loading;
    public bool isLevelScene = false;

    public GoogleAnalyticsV3 googleAnalytics;

    void Start()
    {

        if (isLevelScene)
        {
            // Needs an object named "GAv3" carrying GoogleAnalyticsV3 when isLevelScene is true.
            googleAnalytics = GameObject.Find("GAv3").GetComponent<GoogleAnalyticsV3>();
            googleAnalytics.LogScreen("Levels");

        }
    }

    // Update is called once per frame
    void Update()
    {

    }


    public void openScene(string name)
    {

        if (GameObject.Find("S&M"))
        {
            GameObject.Find("S&M").transform.GetChild(1).GetComponent<SoundManager>().PlaySound(0);
        }

        loading.SetActive(true);
        // Activates the loading root first, then starts the overlay on its first child's Loading
        // component.
        loading.transform.GetChild(0).GetComponent<Loading>().startLoading(name);
    }

    private IEnumerator openAsync(string name)
    {
        yield return new WaitForSeconds(2);
        SceneManager.LoadScene(name);
    }


}
