/*
 * A cell in a six-column grid of slots that catches units dropped onto it. While a unit is still
 * being dragged over it, the slot shows its own hover marker (child 1) and highlights (child 0)
 * every slot in the same row or column through CheckSlots. When a released unit stays inside its
 * trigger, the slot adopts the unit and plays a sound. It may advance the tutorial, and it starts
 * the unit's behaviour and points the unit at the slot's position. Update treats a third child as
 * "filled", and from then on further overlaps only clear the highlights.
 */
using UnityEngine;

public class Slot : MonoBehaviour {
	public bool isFill;
	public Transform allSlots;
	void Start () {
		// The parent holds every slot, so CheckSlots and the index searches below walk its
		// children.
		allSlots = transform.parent;
		isFill = false;
	}

	void Update () {
		GetComponent<Rigidbody2D>().isKinematic=true;
		GetComponent<Rigidbody2D>().isKinematic = false;
		// Children 0 and 1 are the slot's own highlight objects, so a third child means a unit has
		// been parented here.
		if (transform.childCount>2) {
			isFill = true;
			transform.GetChild(0).gameObject.SetActive(false);
			transform.GetChild(1).gameObject.SetActive(false);
		}else {isFill = false;}
	}

	/// <summary>
	/// index is a grid position, six slots per row; -1 turns off both highlights on every slot. Any
	/// other value lights child 0 of each slot that shares its row or column. For example, 14 gives
	/// column 2 and row 2, so slots 12 to 17 and 2, 8, 20, 26 and so on light up.
	/// </summary>
	public void CheckSlots (int index) {
		int column = index % 6;
		int row = index / 6;
		if (index == -1) {
			for (int i = 0; i < allSlots.transform.childCount; i++) {
				allSlots.GetChild(i).GetChild(0).gameObject.SetActive(false);
				allSlots.GetChild(i).GetChild(1).gameObject.SetActive(false);
			}
		}else {
			for (int i = 0; i < allSlots.transform.childCount; i++) {
				// Each slot's name must be its grid index written as an integer, or int.Parse
				// throws.
				int value = int.Parse(allSlots.GetChild(i).name);
				if (value % 6 == column || value / 6 == row) {
					allSlots.GetChild(i).GetChild(0).gameObject.SetActive(true);
				}
				else {
					allSlots.GetChild(i).GetChild(0).gameObject.SetActive(false);
				}
			}
		}

	}

	void OnTriggerStay2D(Collider2D other)
	{
		

		// A filled slot or a buff object falls through to clearing every highlight.
		if (!isFill && other.transform.GetComponent<BuffObject>()==null) {
			// Only a unit whose drag has ended is captured; anything else still overlapping is
			// treated as hovering.
			if (other.gameObject.GetComponent<Unit>() != null && other.gameObject.GetComponent<Unit>().dragFlag == false && other.transform.GetComponent<BuffObject>() == null) {
				// After reparenting, the child count goes above two, so the next Update marks this
				// slot filled.
				other.transform.SetParent(gameObject.transform);
				if (GameObject.Find("S&M")) {
					GameObject.Find("S&M").transform.GetChild(1).GetComponent<SoundManager>().PlaySound(2);
				}

				// In the tutorial, placing the "akin" unit shows step 1 and enables the
				// "Spawner_Kumbara" collider; placing "kumbara" shows step 3.
				if (GameObject.Find("TutorialManager") && other.gameObject.GetComponent<Unit>()!=null) {
					if (other.gameObject.GetComponent<Unit>().spawnerObject.GetComponent<Spawner>().id.Equals("akin")) {
						GameObject.Find("TutorialManager").GetComponent<TutorialManager>().ShowTutorial(1);
						if (GameObject.Find("Spawner_Kumbara")) {
							GameObject.Find("Spawner_Kumbara").GetComponent<BoxCollider2D>().enabled=true;
						}
					}else if (other.gameObject.GetComponent<Unit>().spawnerObject.GetComponent<Spawner>().id.Equals("kumbara")) {
						GameObject.Find("TutorialManager").GetComponent<TutorialManager>().ShowTutorial(3);
					}
				}

				// Units named "SlowObject" carry either a SlowObject or a StickyObject. For each
				// of them, positionIndex 0 means first placement, and setting it to 1 lets
				// SetCountDown, and with it the spawner charge, run just once. The one exception
				// is a bomb StickyObject, which is set up on every call.
				if (other.transform.GetComponent<Unit>().unitName == "SlowObject") {

					if (other.transform.GetComponent<SlowObject>()) {
						other.transform.GetComponent<SlowObject>().targetPos = gameObject.transform.position;
						if (other.transform.GetComponent<SlowObject>().positionIndex == 0) {
							other.transform.GetComponent<SlowObject>().positionIndex = 1;
							other.GetComponent<SlowObject>().SetCountDown();
							other.GetComponent<SlowObject>().enabled = true;
							other.GetComponent<SlowObject>().timerActive=true;
							other.transform.GetComponent<SlowObject>().activator = true;
						}
					}else if (other.transform.GetComponent<StickyObject>().isBomb) {
						other.transform.GetComponent<StickyObject>().targetPos = gameObject.transform.position;
						other.GetComponent<StickyObject>().SetCountDown();
						other.GetComponent<StickyObject>().enabled = true;
						other.GetComponent<StickyObject>().destroyControll(true);
					}else {
						other.transform.GetComponent<StickyObject>().targetPos = gameObject.transform.position;
						if (other.transform.GetComponent<StickyObject>().positionIndex == 0) {
							other.transform.GetComponent<StickyObject>().positionIndex = 1;
							other.GetComponent<StickyObject>().SetCountDown();
							other.GetComponent<StickyObject>().enabled = true;
						}
					}
				}
				else {
					// Ordinary units are charged and have their attack or coin controllers
					// switched on only on first placement; targetPos is refreshed on every stay.
					if (other.transform.GetComponent<Unit>().positionIndex == 0)
					{
						other.GetComponent<Unit>().SetCountDown();
						if (other.GetComponent<AttackController>()) {
							other.GetComponent<AttackController>().enabled = true;
						}
						if (other.GetComponent<MoneyBoxController>()) {
							other.GetComponent<MoneyBoxController>().enabled = true;
						}

						other.transform.GetComponent<Unit>().positionIndex = 1;
					}
					other.transform.GetComponent<Unit>().targetPos = gameObject.transform.position;
				}

			}else {
				// The slot's position among its siblings is its grid index; if it is not found,
				// the loop ends at the child count.
				int slotIndex = 0;
				for (int i = 0; i < allSlots.transform.childCount; i++) {
					if (allSlots.GetChild(i).gameObject == gameObject) {
						break;
					}
					slotIndex++;
				}
				if (other.gameObject.GetComponent<Unit>() != null) {
					CheckSlots(slotIndex);
				}
				transform.GetChild(1).gameObject.SetActive(true);
			}
		}else {
			CheckSlots(-1);
		}
	}

	/// <summary>
	/// A placed unit leaving is ignored. A dragged unit or any non-unit hides this slot's hover
	/// marker, and a dragged non-buff unit also re-highlights this slot's row and column.
	/// </summary>
	void OnTriggerExit2D(Collider2D other)
	{
		if (other.gameObject.GetComponent<Unit>() != null && other.gameObject.GetComponent<Unit>().dragFlag == false)
		{
		}
		else {
			int slotIndex = 0;
			for (int i = 0; i < allSlots.transform.childCount; i++) {
				if (allSlots.GetChild(i).gameObject == gameObject) {
					break;
				}
				slotIndex++;
			}
			if (other.gameObject.GetComponent<Unit>() != null && other.transform.GetComponent<BuffObject>()==null) {
				CheckSlots(slotIndex);
			}
			transform.GetChild(1).gameObject.SetActive(false);
		}
	}
}
