/*
 * A level-select button. On Awake it reads the highest completed level from PlayerPrefs "Level"
 * and runs Check. Check enables the button only for levels up to one past that value, marks the
 * next level with a pulsing ScalePingPong, and scrolls the list to the page holding it. A click
 * runs ClickEvent, which writes the statics read by later code: the unlocked-character map for
 * CharacterChooser, the EnemySpawner limits and per-type enemy counts, and
 * DragDropCannon.levelType. It then opens the "BackUp" scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class CheckLevel : MonoBehaviour {

	/// <summary>
	/// This button's level number, compared against the saved level and used to pick the enemy
	/// counts.
	/// </summary>
	public int index;
	public int lastSubmittedLevel;
	public int levelType;
	public int maxEnemyIndex;
	public int targetEnemyIndex;
	public int[] characterMap;

	public void Back(){
		if (GameObject.Find ("S&M")) {
			GameObject.Find ("S&M").transform.GetChild (1).GetComponent<SoundManager> ().PlaySound (0);
		}
		Application.LoadLevel ("Menu");
	}

	void Awake(){
		// GetInt returns 0 when the key is missing, so on a fresh install only level 1 passes the
		// check in Check.
		lastSubmittedLevel = PlayerPrefs.GetInt ("Level");
		Debug.Log ("Last Submitted Level: " + lastSubmittedLevel);

		Check ();

		GetComponent<Button> ().onClick.AddListener (() => {
			ClickEvent();
		});
	}

	/// <summary>
	/// Slots 0 to 9 unlock the first `units` entries and slots 10 to 15 unlock the first `cannons`
	/// entries. Level 5 gives 2 and 2, which logs "1-1-0-0-0-0-0-0-0-0-1-1-0-0-0-0-"; levels above
	/// 18 get 10 units and 6 cannons, which unlocks every slot.
	/// </summary>
	void CreateCharacterMap(int index){
		Debug.Log ("Level: " + index);
		characterMap = new int[16];
		int units = 0, cannons = 0;
		if (index <= 3) {
			units = 1;
			cannons = 1;
		} else if (index <= 6) {
			units = 2;
			cannons = 2;
		} else if (index <= 9) {
			units = 4;
			cannons = 3;
		} else if (index <= 12) {
			units = 6;
			cannons = 4;
		} else if (index <= 15) {
			units = 7;
			cannons = 5;
		} else if (index <= 18) {
			units = 8;
			cannons = 6;
		} else {
			units = 10;
			cannons = 6;
		}
		string mapText = string.Empty;
		for (int i = 0; i < characterMap.Length; i++) {
			if (i < 10) {
				if (i < units) {
					characterMap [i] = 1;
				} else {
					characterMap [i] = 0;
				}
			} else {
				if(i<cannons + 10){
					characterMap[i] = 1;
				} else {
					characterMap [i] = 0;
				}
			}
			mapText += characterMap [i] + "-";
		}
		Debug.Log (mapText);
		// Hands over the array itself, so CharacterChooser reads exactly this map.
		CharacterChooser.characterIndex = characterMap;
	}

	public void ClickEvent(){
		// Game Settings
		CreateCharacterMap (index);

		// These statics are set before the scene switch below so that they are already in place
		// when the next scene starts.
		EnemySpawner.maxEnemyIndex = maxEnemyIndex;
		EnemySpawner.targetEnemyCount = targetEnemyIndex;
		EnemySpawner.thisLevel = index;

		Debug.Log (index);

		// Each array holds eight per-type enemy counts, and the trailing comment repeats its
		// non-zero entries. Indexes outside 1 to 21 leave enemyCounts as it was.
		switch (index) {
		case 1: {	// 20
			EnemySpawner.enemyCounts = new int[]{20, 0, 0, 0, 0, 0, 0, 0};
			} break;
		case 2: {	// 15 5
			EnemySpawner.enemyCounts = new int[]{15, 5, 0, 0, 0, 0, 0, 0};
			} break;
		case 3: {	// 10 10
			EnemySpawner.enemyCounts = new int[]{10, 10, 0, 0, 0, 0, 0, 0};
			} break;
		case 4: {	// 15 5 5
			EnemySpawner.enemyCounts = new int[]{15, 5, 5, 0, 0, 0, 0, 0};
			} break;
		case 5: {	// 10 10 5
			EnemySpawner.enemyCounts = new int[]{10, 10, 5, 0, 0, 0, 0, 0};
			} break;
		case 6: {	// 10 5 10
			EnemySpawner.enemyCounts = new int[]{10, 5, 10, 0, 0, 0, 0, 0};
			} break;
		case 7: {	// 10 10 5 5
			EnemySpawner.enemyCounts = new int[]{10, 10, 5, 5, 0, 0, 0, 0};
			} break;
		case 8: {	// 10 5 10 5
			EnemySpawner.enemyCounts = new int[]{10, 5, 10, 5, 0, 0, 0, 0};
			} break;
		case 9: {	// 10 5 5 10
			EnemySpawner.enemyCounts = new int[]{10, 5, 5, 10, 0, 0, 0, 0};
			} break;
		case 10: {	// 10 10 5 5 5
			EnemySpawner.enemyCounts = new int[]{10, 10, 5, 5, 5, 0, 0, 0};
			} break;
		case 11: {	// 5 5 10 10 5
			EnemySpawner.enemyCounts = new int[]{5, 5, 10, 10, 5, 0, 0, 0};
			} break;
		case 12: {	// 10 5 5 5 10
			EnemySpawner.enemyCounts = new int[]{10, 5, 5, 5, 10, 0, 0, 0};
			} break;
		case 13: {	// 10 10 5 5 5 5
			EnemySpawner.enemyCounts = new int[]{10, 10, 5, 5, 5, 5, 0, 0};
			} break;
		case 14: {	// 5 5 10 10 5 5
			EnemySpawner.enemyCounts = new int[]{5, 5, 10, 10, 5, 5, 0, 0};
			} break;
		case 15: {	// 5 5 10 5 5 10
			EnemySpawner.enemyCounts = new int[]{5, 5, 10, 5, 5, 10, 0, 0};
			} break;
		case 16: {	// 10 10 5 5 5 5 5
			EnemySpawner.enemyCounts = new int[]{10, 10, 5, 5, 5, 5, 5, 0};
			} break;
		case 17: {	// 10 5 5 5 10 5 5
			EnemySpawner.enemyCounts = new int[]{10, 5, 5, 5, 10, 5, 5, 0};
			} break;
		case 18: {	// 10 5 5 5 5 5 10
			EnemySpawner.enemyCounts = new int[]{10, 5, 5, 5, 5, 5, 10, 0};
			} break;
		case 19: {	// 10 10 5 5 5 5 5 5
			EnemySpawner.enemyCounts = new int[]{10, 10, 5, 5, 5, 5, 5, 5};
			} break;
		case 20: {	// 5 10 5 10 5 5 5 5
			EnemySpawner.enemyCounts = new int[]{5, 10, 5, 10, 5, 5, 5, 5};
			} break;
		case 21: {	// 10 5 5 5 5 5 5 10
			EnemySpawner.enemyCounts = new int[]{10, 5, 5, 5, 5, 5, 5, 10};
			} break;
		}


		DragDropCannon.levelType = levelType;

		Camera.main.GetComponent<SceneLoader> ().openScene ("BackUp");
	}

	public void Check(){
		// With a saved level of 4, levels 1 to 5 are clickable with their child images shown;
		// level 6 and above are disabled with the images hidden.
		if (index <= lastSubmittedLevel + 1) {
			GetComponent<Button> ().interactable = true;
			for (int i = 0; i < transform.childCount; i++) {
				transform.GetChild (i).GetComponent<Image> ().enabled = true;
			}
		} else {
			GetComponent<Button> ().interactable = false;
			for (int i = 0; i < transform.childCount; i++) {
				transform.GetChild (i).GetComponent<Image> ().enabled = false;
			}
		}

		// After level 21 the list scrolls to the top. Otherwise the button named with the next
		// level number gets ScalePingPong once, and the list scrolls to that button's page, with
		// pages 1536 units apart. A parent name other than the three pages leaves the position
		// unchanged.
		if (lastSubmittedLevel >= 21) {
			GameObject.Find ("Content").GetComponent<RectTransform> ().anchoredPosition = new Vector2 (0, 0);
		} else {
			int current = lastSubmittedLevel + 1;
			if (GameObject.Find (current.ToString ()).GetComponent<ScalePingPong> () == null) {
				GameObject.Find (current.ToString ()).AddComponent<ScalePingPong> ().Speed = 1f;
			}
			string name = GameObject.Find (current.ToString ()).transform.parent.gameObject.name;
			Debug.Log (name);
			switch (name) {
			case "Page1":
				GameObject.Find ("Content").GetComponent<RectTransform> ().anchoredPosition = new Vector2 (0, 0);
				break;
			case "Page2":
				GameObject.Find ("Content").GetComponent<RectTransform> ().anchoredPosition = new Vector2 (0, 1536);
				break;
			case "Page3":
				GameObject.Find ("Content").GetComponent<RectTransform> ().anchoredPosition = new Vector2 (0, 3072);
				break;
			}
		}
	}
}
