/*
 * While a scroll button is held, an Enter method sets a vertical velocity of 400 up or down and
 * Update applies it to the ScrollRect; the Exit methods zero it and stop applying it.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharScrollView : MonoBehaviour {

	public Vector2 scrollVelocity;
	private bool moveScroll;

	public ScrollRect scrollRect;

	void Start(){
		scrollRect = GetComponent<ScrollRect> ();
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

	void Update(){
		if (moveScroll) {
			// Assigned every frame, so the scroll holds its set speed while moveScroll is true.
			scrollRect.velocity = scrollVelocity;
		}
	}
}
