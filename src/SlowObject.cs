/*
 * Drives an object that slows targets once a Slot has placed it. With positionIndex 1 it glides
 * toward targetPos. While timerActive is set, it counts up to countDown, then fades its sprite and
 * destroys itself. destroyControll separately shrinks the object away if it is still unparented
 * 0.2 seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SlowObject : MonoBehaviour
{
    public int positionIndex;
    public Vector3 targetPos;
    public Vector3 targetScale;

    public bool activator;
    public bool destroyFlag;

    public bool timerActive;
    public float countDown;
    public float timer;
    public bool timerFlag;


    // Use this for initialization
    void Start()
    {
        timerActive = false;
        timerFlag = false;
        timer = 0;
        destroyFlag = false;
        activator = false;
    }

    public void destroyControll()
    {
        StartCoroutine(destroy_CR());
    }

    /// <summary>
    /// An object that still has no parent after 0.2 s was not dropped into a slot and is marked to
    /// shrink away.
    /// </summary>
    IEnumerator destroy_CR()
    {
        yield return new WaitForSeconds(0.2f);

        if (transform.parent == null)
        {
            destroyFlag = true;
        }
    }

    /// <summary>
    /// Has the owning spawner charge its price and restart its cooldown; Slot calls this on first
    /// placement.
    /// </summary>
    public void SetCountDown()
    {
        GameObject spawner = GetComponent<Unit>().spawnerObject;
        spawner.GetComponent<Spawner>().SpawnNewUnit();
    }

    // Update is called once per frame
    void Update()
    {

        if (timerFlag)
        {
            // Each frame the alpha moves a deltaTime fraction of the way toward 0, and the object
            // is destroyed once it drops below 0.1.
            GetComponent<SpriteRenderer>().color = Color.Lerp(GetComponent<SpriteRenderer>().color, new Color(1, 1, 1, 0), Time.deltaTime);
            if (GetComponent<SpriteRenderer>().color.a < 0.1f)
            {
                Destroy(gameObject);
            }
        }

        // The timer advances only while timerActive is set; a countDown of 0 or less starts the
        // fade on the first frame.
        if (timer < countDown)
        {
            if (timerActive)
            {
                timer += Time.deltaTime;
            }
        }
        else
        {
            if (!timerFlag)
            {
                timerFlag = true;
            }
        }

        if (destroyFlag)
        {
            // Scale loses about 5·deltaTime of its size per frame and the object is destroyed
            // below 0.02 on x.
            transform.localScale = Vector3.Lerp(transform.localScale, Vector3.zero, Time.deltaTime * 5);
            if (transform.localScale.x < 0.02f)
            {
                Destroy(gameObject);
            }
        }

        if (positionIndex == 1)
        {
            transform.position = Vector3.Lerp(transform.position, targetPos, Time.deltaTime * 4);
        }
    }
}
