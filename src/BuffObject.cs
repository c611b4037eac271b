/*
 * Drives a placed buff or debuff token. Each frame Update looks for a soldier or enemy overlapping
 * it and brightens or dims the token to show whether it has a target. When destroyControll is
 * called on a token with a target, it applies the effect and asks the unit's spawner for a
 * replacement, then fades out. Without a target, it shrinks away after a short delay. The buffFlag
 * and destroyFlag fields, set by destroyControll, choose which exit animation Update runs.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class BuffObject : MonoBehaviour
{
    public bool isDebuffObject = false;
    public int positionIndex;
    public Vector3 targetPos;
    public Vector3 targetScale;
    /// <summary>
    /// Only reset in Start; no code here reads it.
    /// </summary>
    public bool activator = false;
    public bool destroyFlag = false;
    public Transform sticker;
    /// <summary>
    /// True while the last Update found a target. This is what decides whether destroyControll
    /// applies an effect or just shrinks the token away.
    /// </summary>
    public bool isActive = false;
    /// <summary>
    /// Set once the effect has been used. It freezes target tracking and starts the alpha fade-out
    /// in Update.
    /// </summary>
    public bool buffFlag = false;
    public GameObject currentObject;

    // Use this for initialization
    void Start()
    {
        isActive = false;
        destroyFlag = false;
        activator = false;
        buffFlag = false;
    }


    public void destroyControll(Transform targetEnemy)
    {
    }

    public void destroyControll()
    {      

        if (isActive)
        {
            // Set before the component checks, so the token fades out even when the target has
            // neither attack controller.
            buffFlag = true;
            if (currentObject != null)
            {
                if (currentObject.GetComponent<AttackController>())
                {
                    currentObject.GetComponent<AttackController>().Buff(2);
                    SetCountDown();
                    
                }
                else if (currentObject.GetComponent<EnemyAttackController>())
                {
                    // A debuff token does not call Debuff. It parents a "Powers/Sticker" instance
                    // onto the enemy. That sticker then turns off the enemy's
                    // EnemyAttackController.isActive for as long as it lives.
                    if (isDebuffObject)
                    {
                        Debug.Log("Sticker Destroy t");

                        var assignedSticker = Instantiate(Resources.Load<Transform>("Powers/Sticker"));

                        assignedSticker.SetParent(currentObject.transform);
                        assignedSticker.localPosition = Vector3.zero;
                        assignedSticker.GetComponent<Sticker>().enabled = true;
                    }
                    else
                    {
                        currentObject.GetComponent<EnemyAttackController>().Debuff(2);
                    }
                    SetCountDown();
                }
               
            }
            
            
            
        }
        else
        {
            Debug.Log("Sticker Destroy");
            // The token had no target, so nothing is applied. After 0.1 s destroyFlag makes Update
            // shrink the token until it is destroyed.
            StartCoroutine(destroy_CR());
        }

        
    }

    private IEnumerator destroy_CR()
    {
        yield return new WaitForSeconds(0.1f);

        destroyFlag = true;
    }

    /// <summary>
    /// Needs a Unit component on this object whose spawnerObject carries a Spawner.
    /// </summary>
    public void SetCountDown()
    {
        var spawner = GetComponent<Unit>().spawnerObject;
        spawner.GetComponent<Spawner>().SpawnNewUnit();
    }

    // Update is called once per frame
    void Update()
    {
        Collider2D _collider = null;

        if (isDebuffObject)
        {
            _collider = Physics2D.OverlapCircle(this.transform.position, 0.5f, 1 << LayerMask.NameToLayer("Enemy"));
            if(_collider!= null)
            {
                // Enemies whose EnemyAttackController.isActive is false, such as those already
                // carrying a Sticker, don't count as targets. A second debuff therefore can't land
                // on them.
                if((_collider.gameObject.GetComponent<EnemyAttackController>() && !_collider.gameObject.GetComponent<EnemyAttackController>().isActive)){
                    _collider = null;
                }
            }
        }
        else
        {
            // The shift binds tighter than the OR, so this mask covers both the Soldier and Enemy
            // layers.
            _collider = Physics2D.OverlapCircle(this.transform.position, 0.5f, 1 << LayerMask.NameToLayer("Soldier") | 1 << LayerMask.NameToLayer("Enemy"));
        }
        
        if (!buffFlag)
        {
            if (_collider != null)
            {
                currentObject = _collider.gameObject;
                GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1f);
                isActive = true;
                
            }
            else
            {
                currentObject = null;
                isActive = false;
                GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.2f);
            }
        }
        else
        {
            currentObject = null;
        }

        
        
        if (destroyFlag)
        {
            this.transform.localScale = Vector3.Lerp(transform.localScale, Vector3.zero,
                                                                                    Time.deltaTime * 5f);

            // Lerping by deltaTime·5 only approaches zero and never reaches it, so a threshold of
            // 0.02 ends the shrink.
            if (transform.localScale.x < 0.02f)
            {
                Destroy(gameObject);
            }
        }

        if (buffFlag)
        {
            GetComponent<SpriteRenderer>().color = Color.Lerp(GetComponent<SpriteRenderer>().color, new Color(1, 1, 1, 0),
                Time.deltaTime * 3f);

            if (GetComponent<SpriteRenderer>().color.a < 0.1f)
            {
                Destroy(gameObject);
            }
        }
    }
}
