/*
 * A lane guard that sweeps along its lane when an enemy touches it and is later replaced by a
 * hidden copy. Activator launches a visible guard, while a hidden one makes the player lose
 * instead. Once launched it moves right at 5 units per second, deals 1000 damage to each enemy it
 * overlaps and is destroyed past x 55.
 */
using UnityEngine;
using System.Collections;

public class Hearth : MonoBehaviour {

	public bool activateFlag;
	public Vector3 firstPosition;

	void Start () {
		firstPosition = transform.position;
		activateFlag = false;
	}

	public void Activator(){
		if(GetComponent<SpriteRenderer>().enabled){
			activateFlag = true;

			StartCoroutine(Activator_CR());
		}else{
			GameObject.Find("Main Camera").GetComponent<DragDropCannon>().LoseEvents();
		}
	}

	IEnumerator Activator_CR(){
		yield return new WaitForSeconds(2);
		// The copy inherits activateFlag as true, but its own Start sets it back to false and
		// records its position, so it stays still at firstPosition with its sprite hidden.
		Transform cloneHearth = Instantiate(transform);
		cloneHearth.SetParent(GameObject.Find("Hearths").transform);
		cloneHearth.localScale = Vector3.one;
		cloneHearth.gameObject.name = "CloneHeath";
		cloneHearth.transform.position = firstPosition;
		cloneHearth.GetComponent<SpriteRenderer>().enabled = false;
	}

	void Update () {
	if(activateFlag){
			// Removed once it has swept far past the right end of its lane.
			if(transform.position.x > 55f){
				Destroy(gameObject);
			}
			transform.Translate(new Vector3(Time.deltaTime*5,0,0));

			Collider2D enemyHit = Physics2D.OverlapCircle(transform.position,1,1 << LayerMask.NameToLayer("Enemy")); 
			if(enemyHit != null && enemyHit.GetComponent<Collider2D>() != null){
				if(enemyHit.gameObject.GetComponent<Enemy>() != null){
					enemyHit.gameObject.GetComponent<Enemy>().Damage(1000);
				}
			}

		}
	}
}
