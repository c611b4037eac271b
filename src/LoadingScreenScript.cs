/*
 * Pauses the game and shows a horizontal progress bar. The bar fills over lerpingTime real seconds
 * while a cursor slides along it, and then the target level loads. lerpingTime comes from the
 * inspector and has no default here.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LoadingScreenScript : MonoBehaviour {

    
    public float totalWidth;
    public float timer;
    public Image filledImage;
    public GameObject loadingCursor;
    public bool anim = false;
    public float startTime;
    public float lerpingTime;

	// Use this for initialization
	void Start () 
    {
        
	}
	
	// Update is called once per frame
	void Update () 
    {

	}

    public void LoadScene(string targetLevel)
    {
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
            Debug.Log("hi");
            // timer runs from 0 to 1 over lerpingTime real seconds. Unscaled time is used because
            // timeScale is 0.
            timer = (Time.realtimeSinceStartup - startTime) / lerpingTime;
            filledImage.fillAmount = (timer);
            // Maps timer 0..1 to an x of −142..142, so the cursor sits at 0 when timer is 0.5.
            loadingCursor.GetComponent<RectTransform>().anchoredPosition = new Vector2((timer) * 284-142, 0);
            if (Time.realtimeSinceStartup - startTime >= lerpingTime)
            {                
                startTime = Time.realtimeSinceStartup;
                Debug.Log("hi2");
                Time.timeScale = 1f;
                Application.LoadLevel(targetLevel);
            }
            yield return 0;
        }
    }
}
