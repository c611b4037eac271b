using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Fades the sprite's alpha toward zero and destroys the object below 0.1.
/// </summary>
public class FadeOutDestroy : MonoBehaviour
{


    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // An exponential fade whose rate depends on frame time; it ends once alpha drops under
        // 0.1.
        GetComponent<SpriteRenderer>().color = Color.Lerp(GetComponent<SpriteRenderer>().color, new Color(1, 1, 1, 0),
                Time.deltaTime * 2f);

        if (GetComponent<SpriteRenderer>().color.a < 0.1f)
        {
            Destroy(gameObject);
        }
    }
}
