/*
 * Runs the pre-level screen where the player picks characters. Awake fills each slot's price from
 * the spawner at the same child index, unlocks slots according to the static characterIndex, and
 * pauses time. Picks are copied into contentPanel, up to seven distinct names, and clicking a copy
 * removes it. startGame moves the spawners whose ids match the picks into mainGameContentPanel and
 * sets the starting coins. It then hands over to the tutorial, or resumes time when there is no
 * TutorialManager. On a first run or a test run, two tutorial characters are picked and the game
 * starts automatically.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterChooser : MonoBehaviour {

	public GameObject characterChooserPanel;
	public Transform spawnerPanel;
	public Transform mainGameContentPanel;

	public ScrollRect scrollRect;

	public Transform contentPanel;
	private Vector2 scrollVelocity;
	private bool moveScroll;

	public GameObject tutorialObject1, tutorialObject2;
	public GameObject play;

	/// <summary>
	/// Sixteen flags where 1 means unlocked; CheckLevel.CreateCharacterMap replaces the whole array
	/// before a level opens. Entry i belongs to this object's child i.
	/// </summary>
	public static int[] characterIndex = new int[16];

	void Awake(){
		// Show characters depending on level.
		for (int i = 0; i < transform.childCount; i++) {
			// Reads the price from the spawner with the same index, so this object's children and
			// spawnerPanel's children must be in the same order.
			transform.GetChild (i).GetChild (3).GetChild (0).GetComponent<Text> ().text = spawnerPanel.GetChild (i).gameObject.GetComponent<Spawner> ().price.ToString();
			if (characterIndex [i] == 1) {
				transform.GetChild (i).GetChild (2).gameObject.SetActive (false);
				transform.GetChild (i).GetChild (3).gameObject.SetActive (true);
			} else {
				transform.GetChild (i).GetComponent<Button> ().interactable = false;
			}
		}
		// The game stays paused while choosing; of the startGame branches, only the one without a
		// TutorialManager sets timeScale back to 1.
		Time.timeScale = 0f;
	}
	void Start(){
		Debug.Log (PlayerPrefs.GetInt ("MyFirstGame1"));
		if (GameObject.Find ("TutorialManager").GetComponent<TutorialManager> ().isTesting) {
			Debug.Log ("AWAKE TEST");
			addCharacterToTable (tutorialObject1);
			addCharacterToTable (tutorialObject2);

			startGame ();
		} else if (!PlayerPrefs.HasKey ("MyFirstGame1")) {
			PlayerPrefs.SetInt ("MyFirstGame1", 1);
			addCharacterToTable (tutorialObject1);
			addCharacterToTable (tutorialObject2);

			startGame ();
		} else if(GameObject.Find("TutorialManager")){   // isn't testing
			GameObject.Find ("TutorialManager").SetActive(false);
		}
	}

	void Update(){
		if (moveScroll) {
			scrollRect.velocity = scrollVelocity;
		}
	}

	public void addCharacterToTable(GameObject character){
		// The table holds at most seven picks; the loop below also rejects a second copy of the
		// same name.
		if (contentPanel.childCount == 7) {
			return;
		}

		if (GameObject.Find ("S&M")) {
			GameObject.Find ("S&M").transform.GetChild (1).GetComponent<SoundManager> ().PlaySound (1);
		}

		for (int i = 0; i < contentPanel.childCount; i++) {
			if (contentPanel.GetChild (i).name.Equals (character.name)) {
				return;
			}
		}

		GameObject charForList = Instantiate (character);
		// Listeners copied from the source button are cleared so that clicking the copy only
		// removes it from the table.
		charForList.GetComponent<Button> ().onClick.RemoveAllListeners ();
		charForList.GetComponent<Button> ().onClick.AddListener (() => {
			removeCharacterFromTable (charForList);
		});

		charForList.transform.SetParent (contentPanel);
		charForList.transform.localScale = new Vector3 (1, 1, 1);

		// Instantiate gives the copy a "(Clone)" suffix; restoring the source name lets the
		// duplicate check above match it.
		charForList.name = character.name;

	}
	public void removeCharacterFromTable(GameObject character){
		if (GameObject.Find ("S&M")) {
			GameObject.Find ("S&M").transform.GetChild (1).GetComponent<SoundManager> ().PlaySound (1);
		}
		Destroy (character);
	}

	public void startGame(){
		
		// A game needs at least one pick, and at least one pick of type "char"; the loop returns
		// only when it reaches the last pick without finding one.
		if (contentPanel.childCount == 0) {
			return;
		}

		for (int i = 0; i < contentPanel.childCount; i++) {
			if (contentPanel.GetChild (i).GetComponent<Properties> ().type.Equals ("char")) {
				break;
			} else {
				if (i == contentPanel.childCount - 1) {
					return;
				}
			}
		}

		// Each pick is matched to spawners by id, and every matching spawner is moved under
		// mainGameContentPanel.
		for (int i = 0; i < contentPanel.childCount; i++) {
			for (int j = 0; j < spawnerPanel.childCount; j++) {
				if (spawnerPanel.GetChild (j).GetComponent<Spawner> ().id.Equals (contentPanel.GetChild (i).GetComponent<Properties> ().id)) {
					spawnerPanel.GetChild (j).SetParent (mainGameContentPanel);
				}
			}
		}

		if (GameObject.Find ("S&M")) {
			GameObject.Find ("S&M").transform.GetChild (1).GetComponent<SoundManager> ().PlaySound (0);
		}
		// Test runs and the first game start with 150 coins and have a collider on the second game
		// child disabled. The first game also moves the key from 1 to 2, so this happens only
		// once. Every other case starts with 50.
		if (GameObject.Find ("TutorialManager")) {
			if (GameObject.Find ("TutorialManager").GetComponent<TutorialManager> ().isTesting) {
				mainGameContentPanel.GetChild (1).GetComponent<BoxCollider2D> ().enabled = false;
				Camera.main.GetComponent<DragDropCannon> ().targetCoin = 150;
				Camera.main.GetComponent<DragDropCannon> ().coin = 150;
				Camera.main.GetComponent<DragDropCannon> ().CheckPanel ();
			} else if (PlayerPrefs.GetInt ("MyFirstGame1") == 1) {
				mainGameContentPanel.GetChild (1).GetComponent<BoxCollider2D> ().enabled = false;
				PlayerPrefs.SetInt ("MyFirstGame1", 2);
				Camera.main.GetComponent<DragDropCannon> ().targetCoin = 150;
				Camera.main.GetComponent<DragDropCannon> ().coin = 150;
				Camera.main.GetComponent<DragDropCannon> ().CheckPanel ();
			} else {		// Not Testing 
				Debug.Log ("Set 50");
				Camera.main.GetComponent<DragDropCannon> ().targetCoin = 50;
				Camera.main.GetComponent<DragDropCannon> ().coin = 50;
				Camera.main.GetComponent<DragDropCannon> ().CheckPanel ();
			}
			GameObject.Find ("TutorialManager").GetComponent<TutorialManager> ().ShowTutorial (0);

		} else {
			Time.timeScale = 1f;
			Camera.main.GetComponent<DragDropCannon> ().targetCoin = 50;
			Camera.main.GetComponent<DragDropCannon> ().coin = 50;
			Camera.main.GetComponent<DragDropCannon> ().CheckPanel ();
		}
		characterChooserPanel.SetActive (false);
	}
	public void scrollUpEnter(){
		scrollVelocity = new Vector2 (0, -400);
		moveScroll = true;
	}
	public void scrollUpExit(){
		scrollVelocity = new Vector2 (0, 0);
		moveScroll = false;
	}
	public void scrollDownEnter(){
		scrollVelocity = new Vector2 (0, 400);
		moveScroll = true;
	}
	public void scrollDownExit(){
		scrollVelocity = new Vector2 (0, 0);
		moveScroll = false;
	}
}
