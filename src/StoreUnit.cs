/*
 * One store entry for a unit type. It holds HP and rate caps and on-screen values that animate
 * toward saved targets. Its upgrade prices are derived from priceIndex according to how far each
 * stat is from its cap. An upgrade writes the new stat and the coin total to PlayerPrefs and takes
 * the price from the camera's StoreController. Start writes default stats for Unit1 to Unit4 the
 * first time it runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class StoreUnit : MonoBehaviour {

	public string unitName;
	public int maxHp;
	public int maxRate;
	public int currentHp;
	public int targetHp;
	public float currentRate;
	public float targetRate;
	public int priceIndex;
	public int priceHP;
	public int priceRATE;

    // Use this for initialization
    void Awake () {
		
        
    }

    /// <summary>
    /// HP price depends on the gap to maxHp: a gap of 10 costs priceIndex, 5 costs double and 0
    /// costs triple and hides the price tag. For example, with priceIndex 50, maxHp 20 and targetHp
    /// 15 the price is 100; other gaps keep the old price.
    /// </summary>
    public void SetPrices()
    {
		
		if (maxHp - targetHp == 0) {
			priceHP = priceIndex * 3;
			transform.GetChild(1).GetChild(2).GetChild(1).gameObject.SetActive(false);
		}
		else if (maxHp - targetHp == 5) {
			priceHP = priceIndex * 2;
		}
		else if (maxHp - targetHp == 10)
		{
			priceHP = priceIndex;
		}

		// Rate works in 0.5 steps above maxRate; halves are exact in binary floating point, so the
		// equality tests hold after repeated 0.5 subtractions.
		if (targetRate - maxRate == 0) {
			priceRATE = priceIndex * 3;
			transform.GetChild(2).GetChild(2).GetChild(1).gameObject.SetActive(false);
		}
		else if (targetRate - maxRate == 0.5f) {
			priceRATE = priceIndex * 2;
		}
		else if (targetRate - maxRate == 1.0f) {
			priceRATE = priceIndex;
		}



    }

    /// <summary>
    /// Sets starting HP and rate for four unit keys; coins are left untouched.
    /// </summary>
    public void ResetPrefabs() {
        PlayerPrefs.SetInt("Unit1_HP", 10);
        PlayerPrefs.SetFloat("Unit1_RATE", 3.0f);
        PlayerPrefs.SetInt("Unit2_HP", 12);
        PlayerPrefs.SetFloat("Unit2_RATE", 4.0f);
        PlayerPrefs.SetInt("Unit3_HP", 16);
        PlayerPrefs.SetFloat("Unit3_RATE", 3.0f);
        PlayerPrefs.SetInt("Unit4_HP", 20);
        PlayerPrefs.SetFloat("Unit4_RATE", 4.0f);
    }

    // Use this for initialization
    void Start()
    {
        // "First" reads 0 until it is saved, so the defaults are written once.
        if (PlayerPrefs.GetInt("First") == 0) {
            PlayerPrefs.SetInt("First", 1);
            ResetPrefabs();
        }
    }

    public void UpgradeHP()
    {

		// Spawns the "Upgrade" prefab from Resources at the origin of child 0 as a visual effect.
		Transform upgrade=Instantiate(Resources.Load<Transform>("Upgrade"));
		upgrade.transform.SetParent(transform.GetChild(0));
		upgrade.transform.localPosition=Vector3.zero;
        Debug.Log("Upgrade HP- "+gameObject.name);
        // Each purchase adds 5 HP, matching the 5-point gaps that SetPrices prices.
        PlayerPrefs.SetInt(unitName + "_HP", PlayerPrefs.GetInt(unitName + "_HP") + 5);
		// The coins left are saved, so the next store visit opens with them.
		GameObject.Find("Main Camera").GetComponent<StoreController>().playerCoin -= priceHP;
		PlayerPrefs.SetInt("Coin", GameObject.Find("Main Camera").GetComponent<StoreController>().playerCoin);
		GameObject.Find("Main Camera").GetComponent<StoreController>().CheckUnit(gameObject);
		SetPrices();
		GameObject.Find("Main Camera").GetComponent<StoreController>().CheckButtons();
    }
	
    public void UpgradeRATE()
    {
		Transform upgrade=Instantiate(Resources.Load<Transform>("Upgrade"));
		upgrade.transform.SetParent(transform.GetChild(0));
		upgrade.transform.localPosition=Vector3.zero;
        Debug.Log("Upgrade RATE- " + gameObject.name);
        // Each purchase lowers the rate by 0.5, matching SetPrices' half steps.
        PlayerPrefs.SetFloat(unitName + "_RATE", PlayerPrefs.GetFloat(unitName + "_RATE")-0.5f);
		GameObject.Find("Main Camera").GetComponent<StoreController>().playerCoin -= priceRATE;
		PlayerPrefs.SetInt("Coin", GameObject.Find("Main Camera").GetComponent<StoreController>().playerCoin);
		GameObject.Find("Main Camera").GetComponent<StoreController>().CheckUnit(gameObject);
		SetPrices();	
		GameObject.Find("Main Camera").GetComponent<StoreController>().CheckButtons();
	}
	void Update () {
		transform.GetChild(1).GetChild(2).GetChild(1).GetChild(1).GetComponent<Text>().text=priceHP.ToString();
		// HP counts by 1 per frame toward its target, while rate moves 1 per second and is shown
		// with one decimal and " Sn".
		currentHp=(int)Mathf.MoveTowards(currentHp,targetHp,1);
		transform.GetChild(1).GetChild(1).GetComponent<Text>().text=currentHp.ToString();
		
		transform.GetChild(2).GetChild(2).GetChild(1).GetChild(1).GetComponent<Text>().text=priceRATE.ToString();
		currentRate=Mathf.MoveTowards(currentRate,targetRate,Time.deltaTime);
		transform.GetChild(2).GetChild(1).GetComponent<Text>().text=currentRate.ToString("0.0")+" Sn";
	}
}
