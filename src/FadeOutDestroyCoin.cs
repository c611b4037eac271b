/*
 * Makes a coin float one unit up from where it appears while fading its sprite, and destroys it on
 * arrival. MoneyBoxController sets isActive when it spawns one.
 */
using UnityEngine;
using UnityEngine.UI;


public class FadeOutDestroyCoin : MonoBehaviour
{
    public bool isActive = false;
    public Vector3 targetPos;
    public float marginY;

    // Use this for initialization
    void Start()
    {
        marginY = 1f;
        
        
        targetPos = new Vector3(transform.position.x, transform.position.y + marginY, transform.position.z);
    }

    void FixedUpdate()
    {

        if (isActive)
        {

            // Moving at 1 unit per second, the coin covers the 0.9 units to the 0.1 arrival radius
            // in about 0.9 s.
            if (Vector3.Distance(transform.position,targetPos) > 0.1f)
            {
                transform.position = Vector3.MoveTowards(transform.position, targetPos, Time.deltaTime * 1f);
            }
            else
            {
                Destroy(gameObject);
            }

            GetComponent<SpriteRenderer>().color = Color.Lerp(GetComponent<SpriteRenderer>().color, new Color(1, 1, 1, 0),
                            Time.deltaTime * 1f);
        }
    }
}
