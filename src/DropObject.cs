/*
 * Fades the sprite toward transparent white each frame and destroys the object once its alpha
 * falls below 0.1.
 */
using UnityEngine;

public class DropObject : MonoBehaviour {

	public float speed;
	public Vector3 targetPos;

	void Start () {
	
	}
	
	void Update () {
		Color targetColor = new Color(1,1,1,0);
		transform.GetComponent<SpriteRenderer>().color = Color.Lerp(transform.GetComponent<SpriteRenderer>().color,targetColor,Time.deltaTime);

		if(GetComponent<SpriteRenderer>().color.a < 0.1f){
			Destroy(gameObject);
		}
	}
}
