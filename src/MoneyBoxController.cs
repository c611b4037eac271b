/*
 * Fills a progress bar over CountDown seconds. When it is full, the player gets 50 coins, a rising
 * coin sprite and a sound, and the cycle starts again.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoneyBoxController : MonoBehaviour
{
    public float CountDown;
    private float timer;
    // Use this for initialization
    void Start()
    {
        timer = 0f;
    }

    void SpawnCoin()
    {
        GameObject.Find("Main Camera").GetComponent<DragDropCannon>().EarnCoin(50);
        // Resetting the timer restarts the cycle, so a coin is paid every CountDown seconds.
        timer = 0f;

        var _coin = Instantiate(Resources.Load<Transform>("Kapak"));
        _coin.transform.position = transform.position+Vector3.up * 0.4f;
        // isActive is set before the coin's Start runs, so Start sets the target one unit above
        // this spawn position.
        _coin.gameObject.AddComponent<FadeOutDestroyCoin>().isActive = true;
        Debug.Log("EARN COIN");
        if (GameObject.Find("S&M"))
        {
            GameObject.Find("S&M").transform.GetChild(1).GetComponent<SoundManager>().PlaySound(3);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // The x scale of the first grandchild is timer/CountDown. With CountDown 5, at 2.5 s the
        // bar is half full.
        var _scale = new Vector3((timer / CountDown), 1f, 1f);
        transform.GetChild(0).GetChild(0).transform.localScale = _scale;
        
        

        if (timer < CountDown)
        {
            timer += Time.deltaTime;
        }
        else
        {
            SpawnCoin();
        }

    }


}
