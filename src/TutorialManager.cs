using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
///  Script for handling tutorials. 
/// </summary>
public class TutorialManager : MonoBehaviour {
	/// <summary>
	/// Number of tutorial fragments in game
	/// </summary>
	[Header ("Number of tutorial needed in scene..")]
	[HideInInspector]
	public List<TutorialFragment> tutorials;
	
	/// <summary>
	/// A gameobject to indicate which tutorial is shown to user
	/// </summary>
	[Space(10)]
	[Tooltip("The indicator to highlight the tutorial object")]
	public GameObject tutorialIndicator;
	/// <summary>
	/// The tutorial panel.
	/// </summary>
	[Space(10)]
	public GameObject TutorialPanel;
	/// <summary>
	/// Text where tutorials shown.
	/// </summary>
	public Text TutorialText;

	/// <summary>
	/// Time it takes to finish dragging animation
	/// </summary>
	[Tooltip("The time it takes to lerp as seconds")]
	public float lerpingTime;
	/// <summary>
	/// If the tutorial should be shown to the user
	/// </summary>
	bool shouldShowTutorial;
	/// <summary>
	/// Local Lerp Counter
	/// </summary>
	float lerpCounter;
	/// <summary>
	/// Lerp Position Start
	/// </summary>
	Vector3 lerpPosStart;
	/// <summary>
	/// The lerp position end.
	/// </summary>
	Vector3 lerpPosEnd;
	/// <summary>
	/// The current tutorial index.
	/// </summary>
	int currentTutorial;
	/// <summary>
	/// Starting time of lerping
	/// </summary>
	float StartTime;
	/// <summary>
	/// The running lerp coroutine, so PassTutorial stops that one.
	/// </summary>
	IEnumerator lerpRoutine;
	/// <summary>
	/// To reset player preferences!
	/// </summary>
	[Tooltip("To reset player preferences!")]
	[HideInInspector]
	public bool isTesting;
	/// <summary>
	/// Awake this instance.
	/// </summary>
	void Awake(){
		// Deletes every fragment's key so that all tutorials show again.
		if (isTesting) {
			for (int counter = 0; counter < tutorials.Count; counter++) {
				PlayerPrefs.DeleteKey (tutorials[counter].GetPath());
			}	
		}
		// -1 means no tutorial is showing. ShowTutorial starts one only while it is -1.
		currentTutorial = -1;
	
	}
	/// <summary>
	/// Tutorials instance is created if its null
	/// </summary>
	void Start(){
		if( tutorials == null ){
			tutorials = new List<TutorialFragment> ();
		}
		// Real time is used because a showing tutorial sets timeScale to 0, and scaled time would
		// not advance.
		StartTime = Time.realtimeSinceStartup;
	}
	/// <summary>
	/// Does the dragging animation.
	/// </summary>
	IEnumerator TimeIndependentLerp() {
		while (shouldShowTutorial) {
			if (tutorials[currentTutorial].GetTutorialType () == TutorialTypes.TutorialType.Drag) {
				// Progress runs from 0 to 1 over lerpingTime, and Lerp clamps past 1. With
				// lerpingTime 2, the indicator is halfway after 1 s.
				tutorialIndicator.transform.position = Vector3.Lerp (lerpPosStart, lerpPosEnd, (Time.realtimeSinceStartup - StartTime) / lerpingTime);
			}  else if(tutorials[currentTutorial].GetTutorialType () == TutorialTypes.TutorialType.Mix){
				// The angle step grows with elapsed time within each cycle. Resetting eulerAngles
				// keeps the indicator upright while it orbits.
				tutorialIndicator.transform.RotateAround (tutorials [currentTutorial].GetTargetPos (),Vector3.forward,(Time.realtimeSinceStartup - StartTime) / lerpingTime );
				tutorialIndicator.transform.eulerAngles = Vector3.zero;
			}

			// The cycle restarts one second after the animation ends, so the hint rests before
			// repeating. Lerping time 2 gives a 3 s loop.
			if (Time.realtimeSinceStartup - StartTime >= lerpingTime + 1.0f) {
				StartTime = Time.realtimeSinceStartup;
			}
			yield return 0;
		}
	}
	/// <summary>
	/// Shows the tutorial with the index.
	/// </summary>
	/// <param name="index">Index.</param>
	public void	ShowTutorial(int index){
		Debug.Log (currentTutorial);
		// A request made while another tutorial is showing is dropped, not queued.
		if( tutorials[index].IsActive() &&  currentTutorial == -1){
			Debug.Log ("TUT");
			// Pauses the game. PassTutorial restores timeScale to 1.
			Time.timeScale = 0;
			currentTutorial = index;
			TutorialPanel.SetActive (true);
			TutorialText.text = tutorials [index].GetMessage ();

			if (tutorials [index].GetTutorialType () != TutorialTypes.TutorialType.Text) {
				lerpPosStart = tutorials[index].GetTargetPos ();
				tutorialIndicator.SetActive (true);
				tutorialIndicator.transform.position = lerpPosStart;
				shouldShowTutorial = tutorials[index].ShouldLerp ();
			} 
			if (shouldShowTutorial) {
				if(tutorials[index].GetTutorialType () == TutorialTypes.TutorialType.Drag) {
					if (tutorials[index].ShouldDrag ()) {
						lerpPosEnd = tutorials [index].GetDragTargetPos ();
					}else{
						Debug.LogError ("You should add drag target to your Drag type tutorial in tutorial manager in scene!");
					}
				}else if (tutorials[index].GetTutorialType () == TutorialTypes.TutorialType.Mix){
						// Starts Radius units above the target, so RotateAround circles it at that
						// distance.
						tutorialIndicator.transform.position = tutorials [index].GetTargetPos () + Vector3.up * tutorials [index].GetRadius ();
				}
				StartCoroutine (lerpRoutine = TimeIndependentLerp ());
			}
		}
	
	}
	/// <summary>
	/// Shows the tutorial with the index.
	/// </summary>
	/// <param name="index">Index.</param>
	/// <param name="trans">Trans.</param>
	public void	ShowTutorial(int index, Transform trans){
		// Replaces the fragment's stored target for all later calls, not just this one.
		tutorials[index].SetTarget(trans);
		ShowTutorial (index);
	}
	/// <summary>
	/// Pass the tutorial.
	/// </summary>
	public void PassTutorial(){
		// If a tutorial was active before
		if (currentTutorial != -1) {
			shouldShowTutorial = false;
			StartTime = Time.realtimeSinceStartup;
			if (lerpRoutine != null) {
				StopCoroutine (lerpRoutine);
			}
			lerpCounter = 0.0f;
				TutorialPanel.SetActive (false);
				tutorials [currentTutorial].PassTutorial ();
				tutorialIndicator.SetActive (false);
				Time.timeScale = 1;
				// Passing tutorial 1 chains into tutorial 2. currentTutorial must be -1 first or
				// ShowTutorial rejects it.
				if (currentTutorial == 1) {
					currentTutorial = -1;
					ShowTutorial (2);
				}else{
					currentTutorial = -1;
				}
		}
	}

	/// <summary>
	/// Not used for runtime
	/// </summary>
	public void AddNewTutorial(){
		tutorials.Add (new TutorialFragment ());
	}
	/// <summary>
	/// Determines if is a tutorial active.
	/// </summary>
	/// <returns><c>true</c> if is tutorial active; otherwise, <c>false</c>.</returns>
	public bool IsTutorialActive(){
		if (currentTutorial == -1) {
			return false;
		}
		return true;
	}
}
