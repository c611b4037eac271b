using UnityEngine;

/// <summary>
/// Class that stores independent tutorial data as a container located in TutorialManager, which stores multiple of tutorial fragments.
/// </summary>
[System.Serializable]
public class TutorialFragment{
	/// <summary>
	/// Target To Highlight
	/// </summary>
	[Tooltip("Target To Highlight")]
	public Transform Target;

	/// <summary>
	/// Where To Lerp
	/// </summary>
	[Tooltip("Where To Lerp")]
	public Transform DragTarget;

	/// <summary>
	/// Message To Print On Screen
	/// </summary>
	[Tooltip("Message To Print On Screen")]
	public string Message;

	/// <summary>
	/// Path of tutorial on PlayerPrefs
	/// </summary>
	[Tooltip("Path of tutorial on PlayerPrefs")]
	public string LocalPath;
	/// <summary>
	/// Radius of Circular Tutorial
	/// </summary>
	[Tooltip("Radius of Circular Tutorial")]
	public float Radius;
	/// <summary>
	/// The type of the tutorial ShowMessageOnly, Dragging, ClickOnly
	/// </summary>
	public TutorialTypes.TutorialType tutorialType;

	/// <summary>
	/// Return true if the fragment will be shown
	/// </summary>
	public bool IsActive(){
		// A missing key reads as 1, so a fragment shows until PassTutorial stores 0 under
		// LocalPath. Fragments sharing a LocalPath are passed together.
		return PlayerPrefs.GetInt (LocalPath, 1) == 1 ? true : false;
	}

	/// <summary>
	/// Returns the Show Message
	/// </summary>
	public string GetMessage(){
		return Message;
	}

	/// <summary>
	/// Get the position of target
	/// </summary>
	public Vector3 GetTargetPos(){
		return Target.position;
	}

	/// <summary>
	/// Returns true if the target should be dragged
	/// </summary>
	public bool ShouldDrag(){
		// Guards GetDragTargetPos, which reads DragTarget.position directly.
		if (DragTarget == null) {
			return false;
		} else {
			return true;
		}
	}

	/// <summary>
	/// Get the position of target to be dragged
	/// </summary>
	public Vector3 GetDragTargetPos(){
		return DragTarget.position;
	}
	/// <summary>
	/// Returns true if the object should be lerped
	/// </summary>
	public bool ShouldLerp(){
		// Only Drag and Mix animate the indicator. Click and Text leave it where it was placed.
		if (tutorialType == TutorialTypes.TutorialType.Drag || tutorialType == TutorialTypes.TutorialType.Mix) {
			return true;
		} else {
			return false;
		}
	}

	/// <summary>
	/// Pass the tutorial and dont't show it in future
	/// </summary>
	public void PassTutorial(){
		// Storing 0 makes IsActive false on later runs. TutorialManager clears the key again only
		// when isTesting is set.
		PlayerPrefs.SetInt (LocalPath, 0);
	}

	/// <summary>
	/// Set the target transform
	/// </summary>
	public void SetTarget(Transform target){
		Target = target;
	}
	/// <summary>
	/// Get the path in PlayerPrefs
	/// </summary>
	public string GetPath(){
		return LocalPath;
	}

	/// <summary>
	/// Gets the type of the tutorial
	/// </summary>
	public TutorialTypes.TutorialType GetTutorialType(){
		return tutorialType ;
	}

	/// <summary>
	/// Gets the radius of the tutorial
	/// </summary>
	public float GetRadius(){
		return Radius;
	}
}
