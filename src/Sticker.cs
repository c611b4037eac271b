/*
 * Fades in a sticker that is parented to an enemy, keeps that enemy's EnemyAttackController
 * inactive for lifeTime seconds, then fades out. When it is fully faded it reactivates the enemy
 * and destroys itself. It needs a parent that carries EnemyAttackController.
 */
using UnityEngine;
using UnityEngine.UI;


public class Sticker : MonoBehaviour
{

    public float lifeTime;
    public bool destroyFlag = false;
    public bool startFlag = false;
    public bool initialize = false;

    // Use this for initialization
    public void Start()
    {
        // Starts fully transparent so the fade-in in Update begins from alpha 0.
        GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0f);
    }

    public void StartEvents()
    {
        transform.parent.gameObject.GetComponent<EnemyAttackController>().isActive = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (!initialize)
        {
            GetComponent<SpriteRenderer>().color = Color.Lerp(GetComponent<SpriteRenderer>().color, new Color(1, 1, 1, 1f),
                                                                                    Time.deltaTime * 2f);

            // The enemy is disabled only once the fade-in passes alpha 0.9, and lifeTime starts
            // counting from then.
            if (GetComponent<SpriteRenderer>().color.a > 0.9f)
            {
                initialize = true;
                startFlag = true;
                transform.parent.gameObject.GetComponent<EnemyAttackController>().isActive = false;
            }
        }

        if (startFlag)
        {
            lifeTime -= Time.deltaTime;

            
            if(lifeTime < 0f && !destroyFlag)
            {
                destroyFlag = true;
            }
        }

        if (destroyFlag)
        {
            GetComponent<SpriteRenderer>().color = Color.Lerp(GetComponent<SpriteRenderer>().color, new Color(1, 1, 1, 0),
                                                                                                Time.deltaTime);
            if (GetComponent<SpriteRenderer>().color.a < 0.1f)
            {
                // The enemy's isActive is restored just before the sticker is destroyed, so it can
                // act and be targeted again.
                transform.parent.gameObject.GetComponent<EnemyAttackController>().isActive = true;
                Destroy(gameObject);
            }
        }
        
    }
}
