/*
 * A buy button for one unit type. It shows its price, charges the camera's DragDropCannon when
 * SpawnNewUnit is called, and then runs a cooldown. During the cooldown its Image fills from 0 to
 * 1 over countDown seconds, and isActive turns true again when the fill is complete.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Spawner : MonoBehaviour {
    public string id;
    public Transform Item;
    public bool isActive;
    public bool isUsable;
    public float duration;
    public int price;
    public GameObject camera;
	// Use this for initialization
	void Start () {
		camera=GameObject.Find("Main Camera");
		colorFlag=true;
		// Starting the timer at countDown makes the button full and ready at scene start.
		timer=countDown;
		duration=countDown;
		isActive=false;
		// The last child's first child is the price label.
		transform.GetChild(transform.childCount-1).GetChild(0).GetComponent<Text>().text=price.ToString();
	}
	IEnumerator countDown_CR(){
		yield return new WaitForSeconds(countDown);
		isActive=true;
	}
    public Color fill;
    public Color free;
    public float countDown;
    private float timer;

    public void SpawnNewUnit() {

		Debug.Log("BUY"+price);
		camera.GetComponent<DragDropCannon>().SpendCoin(price);
		lerp = 0;
		colorFlag=true;
		
        // The cooldown restarts only when the button was ready; a call during cooldown still
        // charges but leaves the timer running.
        if (isActive) {
          
            timer = 0;
            isActive = false;
        }
    }

	public float lerp;
	bool colorFlag;
	// Update is called once per frame
	void Update () {
		if (colorFlag == true) {
			if (lerp < 1) {
				// lerp climbs from 0 to 1 over duration seconds, which Start sets to countDown;
				// with countDown 4 it rises by about 0.25 per second.
				lerp += Time.deltaTime / duration;
			}
			else {
				colorFlag = false;
			}
		}

        if (isActive) {
        }
        else {
            if (timer < countDown)
            {
                timer += Time.deltaTime;
            }
            else
            {
                isActive = true;
            }
            
        }
        // With countDown 5, the button shows fill 0.4 two seconds after a purchase.
        GetComponent<Image>().fillAmount = timer / countDown;
    }
}
