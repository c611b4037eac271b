/*
 * Tracks a unit's health and animates its sprite and transform each frame. Damage tints the
 * sprite, lowers health and destroys the unit at zero or below, while Update fades the tint back
 * to white. destroyControll waits briefly and flags removal only if the unit has no parent, after
 * which Update shrinks and destroys it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Unit : MonoBehaviour {

    public GameObject spawnerObject;

    public string unitName;
    public bool damageFlag;
    public bool dragFlag;
    public bool destroyFlag;    
    public int positionIndex;
    public Vector3 targetPos;
    public bool hasParent;


    public int healthPoint;
    public Color redColor;
	void Awake () {
		
	}
    void Start()
    {
        dragFlag = true;
        destroyFlag = false;
        hasParent = false;
        damageFlag = false;
    }
    public void Damage(int damage)
    {
        GetComponent<SpriteRenderer>().color = redColor;
        damageFlag = true;
        // Health is lowered only while positive, so one hit can take it below zero.
        if(healthPoint > 0)
        healthPoint = healthPoint - damage;
        CheckSoldierState();
    }
    public void CheckSoldierState()
    {
        if (healthPoint <= 0)
        {
            if(gameObject.name=="Health")
                Destroy(gameObject);
            else
                Destroy(gameObject);
        }
    }
    public void SetCountDown()
    {
        spawnerObject.GetComponent<Spawner>().SpawnNewUnit();
        
    }
    public void destroyControll()
    {
        StartCoroutine(destroy_CR());
    }

    IEnumerator destroy_CR()
    {
        yield return new WaitForSeconds(0.2f);
        if (transform.parent==null)
        {
            destroyFlag = true;
        }
    }
	
	
	void Update () {
        if (damageFlag)
        {
            // The fade ends once every channel is above 0.95, because lerping by deltaTime
            // approaches white without reaching it exactly.
            if (GetComponent<SpriteRenderer>().color.a > 0.95
                && GetComponent<SpriteRenderer>().color.r > 0.95
                && GetComponent<SpriteRenderer>().color.g > 0.95
                && GetComponent<SpriteRenderer>().color.b > 0.95)
            {
                damageFlag = false;
            }
            else
            {
                GetComponent<SpriteRenderer>().color = Color.Lerp(GetComponent<SpriteRenderer>().color, new Color(1,1,1,1), Time.deltaTime);
            }
        }

       
        
        // Only index 1 follows targetPos, moving deltaTime*4 of the remaining gap each frame,
        // about 6.7% at 60 frames per second.
        if(positionIndex == 1)
        transform.position = Vector3.Lerp(transform.position,targetPos,Time.deltaTime * 4);


        if (destroyFlag)
        {
        transform.localScale = Vector3.Lerp(transform.localScale, Vector3.zero, Time.deltaTime * 5 );
            // Shrinking is exponential, so the 0.02 threshold on x is what ends it with a destroy.
            if( transform.localScale.x < .02 )
                Destroy(gameObject);
        }

	}
}
