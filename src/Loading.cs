/*
 * Shows a loading overlay whose two fill images and percent label rise from 25% to 100% over
 * lerpingTime real seconds. It then loads the target scene. SceneLoader.openScene starts it
 * through startLoading.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Loading : MonoBehaviour {

    public Text loadingText;
    public Image leftImage;
    public Image rightImage;
    private float startTime;
    private bool anim;
    private float timer;
    private float lerpingTime = 2f;

    void Start()
    {
    }
    void Update()
    {

    }
    public void startLoading(string targetLevel)
    {
        // Game time is paused while the overlay runs, which is why the coroutine measures progress
        // with realtimeSinceStartup.
        Time.timeScale = 0f;
        transform.GetChild(0).gameObject.SetActive(true);
        startTime = Time.realtimeSinceStartup;
        anim = true;
        StartCoroutine(TimeIndependentLerp(targetLevel));
    }
    private IEnumerator TimeIndependentLerp(string targetLevel)
    {
        while (anim)
        {
            timer = (Time.realtimeSinceStartup - startTime) / lerpingTime;

            float timerLeft = (timer)*2;
            // delta works out to 0.75·timer, so the fill is 0.25 + 0.75·timer. At one second of
            // the default two, timer is 0.5, the fill is 0.625 and the label reads "%63" after
            // CeilToInt.
            float delta = timerLeft * 0.75f / 2;
            leftImage.fillAmount = 0.25f + delta;
            rightImage.fillAmount = 0.25f + delta;
            loadingText.text = "%" + Mathf.Clamp(Mathf.CeilToInt((0.25f + delta) * 100), 0, 100);
            if (Time.realtimeSinceStartup - startTime >= lerpingTime)
            {                
                startTime = Time.realtimeSinceStartup;
                // Time scale is restored before the load so the new scene doesn't start paused.
                Time.timeScale = 1f;
                SceneManager.LoadScene(targetLevel);
            }
            yield return 0;
        }
    }
}
