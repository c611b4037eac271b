/*
 * Handles a sticky power token's removal in three ways: attaching a sticker to an enemy, setting
 * off a bomb burst, or simply vanishing. Removal is marked by destroyFlag, and Update then shrinks
 * the token away. While positionIndex is 1, Update also glides the token toward targetPos.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class StickyObject : MonoBehaviour {
    public bool isBomb = false;
    public int positionIndex;
    public  Vector3 targetPos;
    public  Vector3 targetScale;
    public bool activator = false;
    public bool destroyFlag = false;
    public Transform sticker;

	// Use this for initialization
	void Start () {
        destroyFlag = false;
        activator = false;
	
	}

    /// <summary>
    /// Instantiates the sticker prefab from the sticker field, parents it to the target enemy at
    /// its centre and enables it. The token is then destroyed regardless of its parent.
    /// </summary>
    public void destroyControll(Transform targetEnemy)
    {
        Debug.Log("Sticker Destroy t");
        Transform _sticker = Instantiate(sticker);
        _sticker.SetParent(targetEnemy);
        _sticker.localPosition = Vector3.zero;
        _sticker.GetComponent<Sticker>().enabled = true;

        StartCoroutine(destroy_CR(true));

    }


    public void destroyControll(bool withBomb = false)
    {
        if (withBomb)
        {
            Debug.Log("Sticker Destroy");
            // Adds a BombEffect to this object and spawns five bullets 1.5 units apart around
            // targetPos, not around the token's current position.
            BombEffect();
            StartCoroutine(destroy_CR(true));
        }
        else
        {
            Debug.Log("Sticker Destroy");
            StartCoroutine(destroy_CR());
        }
    }

    public void BombEffect()
    {
        gameObject.AddComponent<BombEffect>();
        gameObject.GetComponent<BombEffect>().margin = 1.5f;
        gameObject.GetComponent<BombEffect>().CreateBombs(targetPos);
    }

    /// <summary>
    /// Waits 0.2 s. Without must, the token only shrinks away if it has no parent by then.
    /// </summary>
    private IEnumerator destroy_CR(bool must = false)
    {
        yield return new WaitForSeconds(0.2f);
        if (must || transform.parent == null)
        {
            destroyFlag = true;
            
        }
    }

    public void SetCountDown()
    {
        var spawner = GetComponent<Unit>().spawnerObject;
        spawner.GetComponent<Spawner>().SpawnNewUnit();
    }

	// Update is called once per frame
	void Update () {


        if (destroyFlag)
        {
            this.transform.localScale = Vector3.Lerp(transform.localScale, Vector3.zero,
                                                                                    Time.deltaTime * 5f);
            if (transform.localScale.x < 0.02f)
            {
                Destroy(gameObject);
            }
        }

        if (positionIndex == 1)
        {
            // Lerping by deltaTime·4 closes most of the gap each frame but never lands exactly on
            // targetPos.
            transform.position = Vector3.Lerp(transform.position, targetPos, Time.deltaTime * 4f);
        }
	}
}
