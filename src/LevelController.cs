/*
 * Start only calls CheckButtons, which has no statements.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelController : MonoBehaviour {

	void Start () {

		CheckButtons();
	}

	public void CheckButtons(){
	}

	void Update () {
	
	}
}
