/*
 * Moves an enemy left along its lane, tracks its health and handles its death. Damage tints the
 * first child red and lowers health; at zero, CheckEnemyState tells EnemySpawner which lane slot
 * emptied, detaches the first child so it fades out with DropObject, spawns a coin, pays price
 * through DragDropCannon and destroys the enemy. Update reads positionIndex, which
 * EnemyAttackController writes, to choose between walking and standing, and checks the Hearth and
 * SlowObject layers each frame.
 */
using UnityEngine;

public class Enemy : MonoBehaviour {

	public int price;

	public float healthPoint;
	private float maxHealth;

	public bool damageFlag;
	public Color redColor;

	public int slotNumber;

	public int positionIndex;

	public float speed;
	public float slowSpeed;
	public float normalSpeed;

	void Start () {
		normalSpeed = speed;
		// Start runs after EnemySpawner sets speed in the spawning frame, so normalSpeed keeps
		// that random value; example: 0.4 gives a slowSpeed of 0.02.
		slowSpeed = speed/20;
		maxHealth = healthPoint;
		positionIndex = 0;
		damageFlag = false;
	}

	public void DropObject(){

	}

	public void Damage(float damage){
		// Non-positive damage and hits on an enemy already at zero health are ignored.
		if(damage > 0 && healthPoint > 0){
			transform.GetChild(0).GetComponent<SpriteRenderer>().color = redColor;
			damageFlag = true;
			if(healthPoint > 0){
				healthPoint -= damage;
			}

			if(healthPoint < maxHealth/2){
				DropObject();
			}

			CheckEnemyState();
		}
	}

	void SpawnCoin(){
		Transform go = Instantiate(Resources.Load<Transform>("Kapak"));
		go.transform.position = transform.position + Vector3.up*0.4f;
		go.gameObject.AddComponent<FadeOutDestroyCoin>().isActive = true;
		Debug.Log("EARN COIN");
	}

	public void CheckEnemyState(){
		if(healthPoint <= 0){
			GameObject.Find("EnemySpawner").GetComponent<EnemySpawner>().EnemyDeath(slotNumber);
			if(transform.childCount > 0){
				transform.GetChild(0).GetComponent<Animator>().SetBool("Walk",false);
				transform.GetChild(0).gameObject.AddComponent<DropObject>();

				if(transform.GetChild(0).childCount > 0){
					for (int i = 0; i < transform.GetChild(0).childCount; i++) {
						transform.GetChild(0).GetChild(i).gameObject.AddComponent<DropObject>();
					}
				}

				// Detaching the sprite child lets its fade continue after this enemy is destroyed
				// below.
				transform.GetChild(0).SetParent(null);
			}
			SpawnCoin();
			GameObject.Find("Main Camera").GetComponent<DragDropCannon>().EarnCoin(price);
			Destroy(gameObject);
		}
	}

	void Update () {

		// positionIndex 0 means walking, while 1 and 2 mean standing; only 0 moves the enemy
		// further down.
		if(speed > 0 && !GetComponent<EnemyAttackController>().attackFlag && positionIndex == 0){
			transform.GetChild(0).GetComponent<Animator>().SetBool("Walk",true);
		}else if(positionIndex == 1){
			transform.GetChild(0).GetComponent<Animator>().SetBool("Walk",false);
		}
		else if(positionIndex == 2){
			transform.GetChild(0).GetComponent<Animator>().SetBool("Walk",false);
		}

		// An enemy within 1 unit of a Hearth triggers its Activator, which either sends it along
		// the lane or ends the game.
		Collider2D hearthHit = Physics2D.OverlapCircle(transform.position,1,1 << LayerMask.NameToLayer("Hearth")); 
		if(hearthHit != null && hearthHit.GetComponent<Collider2D>() != null){
			if(hearthHit.gameObject.GetComponent<Hearth>() != null){
				hearthHit.gameObject.GetComponent<Hearth>().Activator();
				Debug.Log("ACTIVE");
			}
		}

		Collider2D slowHit = Physics2D.OverlapCircle(transform.position,0.5f,1 << LayerMask.NameToLayer("SlowObject")); 
		if(slowHit != null){
			Debug.Log("Slow");
			// A sticky object with a parent loses its collider and is given this enemy; any other
			// slow object with a parent sets slowSpeed, and with none in range the enemy returns
			// to normalSpeed.
			if(slowHit.gameObject.GetComponent<StickyObject>() && (slowHit.gameObject.transform.parent != null)){
				slowHit.gameObject.GetComponent<BoxCollider2D>().enabled = false;
				slowHit.gameObject.GetComponent<StickyObject>().destroyControll(transform);
			}
			else if(slowHit.gameObject.transform.parent != null){
				speed = slowSpeed;
			}
		}else{
			speed = normalSpeed;
		}

		if(positionIndex == 0){
			transform.Translate(new Vector3(Time.deltaTime * -speed,0,0));
		}

		if(damageFlag){
			// The hit tint eases back to white; damageFlag clears once every channel is above
			// 0.95.
			if(transform.GetChild(0).GetComponent<SpriteRenderer>().color.a > 0.95f
				&& transform.GetChild(0).GetComponent<SpriteRenderer>().color.r > 0.95f
				&& transform.GetChild(0).GetComponent<SpriteRenderer>().color.g > 0.95f
				&& transform.GetChild(0).GetComponent<SpriteRenderer>().color.b > 0.95f){
				damageFlag = false;
			}else{
				transform.GetChild(0).GetComponent<SpriteRenderer>().color = Color.Lerp(transform.GetChild(0).GetComponent<SpriteRenderer>().color,new Color(1,1,1,1),Time.deltaTime);
			}
		}

	}
}
