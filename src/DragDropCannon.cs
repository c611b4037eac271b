/*
 * Runs the level's coin economy, its pause, win and lose overlays, and the drag-and-drop placement
 * of units from a shop panel. Start shows one background by the static levelType, then a coroutine
 * adds 30 coins every 5 seconds. EarnCoin and SpendCoin change targetCoin and re-run CheckPanel,
 * which marks each shop slot's Spawner usable only while it is affordable. Update eases the shown
 * coin count toward targetCoin, creates a unit's Item on mouse-down over a usable Spawner, drags
 * it while the button is held, and on release hands it to the unit's own destroyControll. Pause,
 * win and lose all freeze play by setting Time.timeScale to 0 and showing a child of allPanels.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class DragDropCannon : MonoBehaviour {

	public GameObject currentObject;
	public GameObject panel;
	public ScrollRect scrollPanel;

	public Text coinText;
	/// <summary>
	/// coin is only the number on screen, moved toward targetCoin by Update; targetCoin is the
	/// balance that purchases are checked against.
	/// </summary>
	public float coin;
	public float targetCoin;

	public GameObject background;

	/// <summary>
	/// Static, so it is set before this scene loads; only the values 1, 2 and 3 switch the
	/// background, and any other value leaves the BG_Types children as the scene has them.
	/// </summary>
	public static int levelType;
	public Sprite bg1;
	public Sprite bg2;
	public Sprite bg3;

	public GameObject allPanels;

	public bool isGameOver;

	public void Back(){
		// Time.timeScale is global and survives a scene load, so it is reset here because pause,
		// win and lose all leave it at 0.
		Time.timeScale = 1;
		Application.LoadLevel("Menu");
	}

	void Start () {
		isGameOver = false;
		if(levelType == 1 || levelType == 2 || levelType == 3){
			switch(levelType){
			case 1:
				GameObject.Find("BG_Types").transform.GetChild(0).gameObject.SetActive(true);
				GameObject.Find("BG_Types").transform.GetChild(1).gameObject.SetActive(false);
				GameObject.Find("BG_Types").transform.GetChild(2).gameObject.SetActive(false);
				break;
			case 2:
				GameObject.Find("BG_Types").transform.GetChild(0).gameObject.SetActive(false);
				GameObject.Find("BG_Types").transform.GetChild(1).gameObject.SetActive(true);
				GameObject.Find("BG_Types").transform.GetChild(2).gameObject.SetActive(false);
				break;
			case 3:
				GameObject.Find("BG_Types").transform.GetChild(0).gameObject.SetActive(false);
				GameObject.Find("BG_Types").transform.GetChild(1).gameObject.SetActive(false);
				GameObject.Find("BG_Types").transform.GetChild(2).gameObject.SetActive(true);
				break;
			}
		}
		CheckPanel();
		StartCoroutine(EarnCoin_CR());
	}

	public void OpenScene(){

	}

	public void PauseResume(){
		if(GameObject.Find("S&M")){
			GameObject.Find("S&M").transform.GetChild(1).GetComponent<SoundManager>().PlaySound(0);
		}

		Debug.Log("PauseResume");
		// A time scale of 0 means the game is paused, so this toggles: child 2 of allPanels is the
		// pause panel, shown and hidden together with its container.
		if(Time.timeScale == 0){
			Time.timeScale = 1;
			allPanels.gameObject.SetActive(false);
			allPanels.transform.GetChild(2).gameObject.SetActive(false);
		}else{
			Time.timeScale = 0;
			allPanels.gameObject.SetActive(true);
			allPanels.transform.GetChild(2).gameObject.SetActive(true);
		}
	}

	public void WinEvents(){
		Debug.Log("WinEvents");
		// Child 0 of allPanels is the win panel; unlike LoseEvents there is no guard, so repeated
		// calls just show it again.
		allPanels.gameObject.SetActive(true);
		allPanels.transform.GetChild(0).gameObject.SetActive(true);

		Time.timeScale = 0;

	}

	public void LoseEvents(){
		// isGameOver lets the lose panel and the time freeze happen once per level, however many
		// times this is called.
		if(!isGameOver){
			isGameOver = true;
			Debug.Log("LoseEvents");
			allPanels.gameObject.SetActive(true);
			allPanels.transform.GetChild(1).gameObject.SetActive(true);
			Time.timeScale = 0;
		}
	}

	IEnumerator EarnCoin_CR(){
		// WaitForSeconds counts scaled time, so grants stop while paused; the coroutine restarts
		// itself and runs until this object goes away.
		yield return new WaitForSeconds(5);
		EarnCoin(30);
		StartCoroutine(EarnCoin_CR());
	}

	public void EarnCoin(int value){
		targetCoin += value;
		CheckPanel();
	}

	public void SpendCoin(int value){
		targetCoin -= value;
		CheckPanel();
	}

	public void CheckPanel(){
		Debug.Log("CHECK PANEL");
		for (int i = 0; i < panel.transform.childCount; i++) {
			// Example: a slot priced 50 with targetCoin 40 becomes unusable and its child 0
			// overlay is shown; at targetCoin 50 it becomes usable and the overlay hides.
			if(targetCoin >= panel.transform.GetChild(i).GetComponent<Spawner>().price){
				panel.transform.GetChild(i).GetComponent<Spawner>().isUsable = true;
				panel.transform.GetChild(i).GetChild(0).gameObject.SetActive(false);
			}else{
				panel.transform.GetChild(i).GetComponent<Spawner>().isUsable = false;
				panel.transform.GetChild(i).GetChild(0).gameObject.SetActive(true);
			}
		}
	}


	void Update () {
		// The step is 2 per frame, not per second, so going from 10 to 40 takes 15 frames whatever
		// the frame rate.
		coin = Mathf.MoveTowards(coin, targetCoin, 2);

		coin = Mathf.Ceil(coin);
		coinText.text = coin.ToString();

		if(currentObject != null){
			// While the dragged unit is within 1.2 units vertically of the shop panel its sprite
			// is hidden, so it does not draw over the shop.
			if(Mathf.Abs(currentObject.transform.position.y - panel.transform.position.y) < 1.2){
				currentObject.gameObject.GetComponent<SpriteRenderer>().enabled = false;
			}else{
				currentObject.gameObject.GetComponent<SpriteRenderer>().enabled = true;
			}
		}

		if (Input.GetMouseButtonDown(0)) {

			scrollPanel.enabled = true;
			// A zero direction makes RaycastAll return every 2D collider under the pointer, so a
			// spawner and a star at the same spot are both handled.
			RaycastHit2D[] hits = Physics2D.RaycastAll(Camera.main.ScreenToWorldPoint(Input.mousePosition),Vector2.zero);
			for (int i = 0; i < hits.Length; i++) {
				// The Spawner must be both active and affordable; no coins are taken here.
				if(hits[i].collider.gameObject.GetComponent<Spawner>() != null && hits[i].collider.gameObject.GetComponent<Spawner>().isActive && hits[i].collider.gameObject.GetComponent<Spawner>().isUsable){
					Transform go = Instantiate(hits[i].collider.gameObject.GetComponent<Spawner>().Item);
					// Depth 10 places the point 10 units in front of the camera, where units are
					// placed.
					go.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,Input.mousePosition.y,10));
					currentObject = go.gameObject;
					go.GetComponent<Unit>().spawnerObject = hits[i].collider.gameObject;
				}

				if(hits[i].collider.gameObject.GetComponent<Star>() != null){
					// A star pays 10 coins only while its positionIndex is 0; setting it to 1
					// stops later clicks from paying again.
					if(hits[i].collider.gameObject.GetComponent<Star>().positionIndex == 0){
						hits[i].collider.gameObject.GetComponent<Star>().positionIndex = 1;
						EarnCoin(10);
						if(GameObject.Find("S&M")){
							GameObject.Find("S&M").transform.GetChild(1).GetComponent<SoundManager>().PlaySound(3);
						}
					}
				}
			}
			
		}

		if(Input.GetMouseButton(0)){
			if(currentObject != null){
				Vector3 mousePos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,Input.mousePosition.y,10));
				// The unit moves only when the pointer is more than 2 units sideways from the
				// scroll panel; nearer than that scrolling is turned back on so the gesture
				// scrolls the shop instead.
				if(Mathf.Abs(mousePos.x-scrollPanel.transform.position.x) > 2){
					scrollPanel.enabled = false;
					currentObject.transform.position = mousePos;
				}else{
					scrollPanel.enabled = true;
				}
			}
		}


		if (Input.GetMouseButtonUp(0)) {
			// This runs on every release, with or without a dragged unit.
			GameObject.Find("1").GetComponent<Slot>().CheckSlots(-1);
			if(currentObject != null){

				if(currentObject.GetComponent<SlowObject>() != null){
					currentObject.GetComponent<SlowObject>().destroyControll();
				}

				if(currentObject.GetComponent<StickyObject>() != null){
					currentObject.GetComponent<StickyObject>().destroyControll(false);
				}

				if(currentObject.GetComponent<BuffObject>() != null){
					currentObject.GetComponent<BuffObject>().destroyControll();
				}

				// dragFlag is cleared before destroyControll runs, and the reference is dropped so
				// later frames no longer move this unit.
				currentObject.GetComponent<Unit>().dragFlag = false;
				currentObject.GetComponent<Unit>().destroyControll();
				currentObject = null;
			}
		}
	}

}
