/*
 * Runs the store screen. Awake loads the coin total and passes each child of innerPanel to
 * CheckUnit. CheckUnit reads that entry's saved HP and rate, fills in its price and button labels,
 * and wires its upgrade buttons. CheckButtons then disables each upgrade the player cannot afford
 * or has maxed. StoreUnit's upgrade methods take coins from playerCoin and then call CheckUnit and
 * CheckButtons again. In each entry, child 1 is the HP row and child 2 the rate row, and child 2
 * of each row is the button.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class StoreController : MonoBehaviour {

	public Transform innerPanel;
	public bool initFlag = false;
	public int playerCoin;
	public Text playerCoinText;
	void Awake () {
		// Until coins are first saved, the store opens with 100.
		playerCoin = PlayerPrefs.GetInt("Coin", 100);
		// initFlag is true only during Awake, so each button gets one listener; upgrades call
		// CheckUnit again, and adding listeners then would stack them so that one click buys
		// several times.
		initFlag = true;
		for (int i = 0; i < innerPanel.transform.childCount; i++) {
			CheckUnit(innerPanel.GetChild(i).gameObject);
		}
		CheckButtons();
		initFlag = false;
	}
	public void Back () {
		Application.LoadLevel("Menu");
	}
	void FixedUpdate () {
		playerCoinText.text = playerCoin.ToString();
	}

	/// <summary>
	/// A rate upgrade needs targetRate above maxRate, because a lower rate is better; for example,
	/// maxRate 2 with targetRate 3 and enough coins enables it.
	/// </summary>
	public void CheckButtons () {
		for (int i = 0; i < innerPanel.transform.childCount; i++) {
			GameObject unit=innerPanel.GetChild(i).gameObject;
			if (unit.GetComponent<StoreUnit>().priceHP <= playerCoin && unit.GetComponent<StoreUnit>().targetHp < unit.GetComponent<StoreUnit>().maxHp) {
				unit.transform.GetChild(1).GetChild(2).GetComponent<Button>().interactable = true;
			}
			else {
				unit.transform.GetChild(1).GetChild(2).GetComponent<Button>().interactable = false;
			}
			if (unit.GetComponent<StoreUnit>().priceRATE <= playerCoin && unit.GetComponent<StoreUnit>().targetRate > unit.GetComponent<StoreUnit>().maxRate) {
				unit.transform.GetChild(2).GetChild(2).GetComponent<Button>().interactable = true;
			}
			else {
				unit.transform.GetChild(2).GetChild(2).GetComponent<Button>().interactable = false;
			}
		}
	}

	public void CheckUnit (GameObject unit) {
	
		string unitName=unit.GetComponent<StoreUnit>().unitName;
		// Keys are unitName plus "_HP" or "_RATE"; a key that was never saved reads as 0.
		int hp=PlayerPrefs.GetInt(unitName+"_HP");
		float rate=PlayerPrefs.GetFloat(unitName+"_RATE");

		unit.transform.GetChild(1).GetChild(2).GetChild(1).GetChild(1).GetComponent<Text>().text=unit.GetComponent<StoreUnit>().priceHP.ToString();

		// A currentHp of 0 means nothing is shown yet, so the displayed value jumps to the saved
		// one; later only the target moves and StoreUnit.Update counts toward it.
		if (unit.GetComponent<StoreUnit>().currentHp == 0) {
			unit.GetComponent<StoreUnit>().currentHp=hp;
			unit.GetComponent<StoreUnit>().targetHp=hp;
		}else {
			unit.GetComponent<StoreUnit>().targetHp=hp;
		}
		if (initFlag == true) {
			Button btnHp=unit.transform.GetChild(1).GetChild(2).GetComponent<Button>();
			btnHp.onClick.AddListener(() => { unit.GetComponent<StoreUnit>().UpgradeHP(); });
		}

		// The button label is "Maksimum" once HP reaches maxHp, otherwise "Yükselt".
		if (hp >= unit.GetComponent<StoreUnit>().maxHp) {
			unit.transform.GetChild(1).GetChild(2).GetComponent<Button>().interactable = false;
			unit.transform.GetChild(1).GetChild(2).GetChild(0).GetComponent<Text>().text = "Maksimum";
		}
		else {
			unit.transform.GetChild(1).GetChild(2).GetComponent<Button>().interactable = true;
			unit.transform.GetChild(1).GetChild(2).GetChild(0).GetComponent<Text>().text = "Yükselt";
		}

		unit.transform.GetChild(2).GetChild(2).GetChild(1).GetChild(1).GetComponent<Text>().text=unit.GetComponent<StoreUnit>().priceRATE.ToString();

		if (unit.GetComponent<StoreUnit>().currentRate == 0) {
			unit.GetComponent<StoreUnit>().currentRate=rate;
			unit.GetComponent<StoreUnit>().targetRate=rate;
		}else {
			unit.GetComponent<StoreUnit>().targetRate=rate;
		}
		if (initFlag == true) {
			Button btnRate=unit.transform.GetChild(2).GetChild(2).GetComponent<Button>();
			btnRate.onClick.AddListener(() => { unit.GetComponent<StoreUnit>().UpgradeRATE(); });
		}
		
		// For rate, reaching or going below maxRate is the capped state.
		if (rate <= unit.GetComponent<StoreUnit>().maxRate) {
			unit.transform.GetChild(2).GetChild(2).GetComponent<Button>().interactable = false;
			unit.transform.GetChild(2).GetChild(2).GetChild(0).GetComponent<Text>().text = "Maksimum";
		}
		else {
			unit.transform.GetChild(2).GetChild(2).GetComponent<Button>().interactable = true;
			unit.transform.GetChild(2).GetChild(2).GetChild(0).GetComponent<Text>().text = "Yükselt";

		}
		// Prices are recomputed from the targets just set.
		unit.GetComponent<StoreUnit>().SetPrices();
	}
}
