/*
 * Decides when an enemy stops and attacks. Unless stunned, Update sets Enemy.positionIndex: ranged
 * enemies cast 3 units left for a Soldier and fire bullets, while melee enemies check a circle
 * just ahead and call Unit.Damage directly. timer counts up to attackCountDown between hits. Stun
 * and debuff counters rise only through outside calls to DamageWithStun and Debuff.
 */
using UnityEngine;
using System.Collections;

public class EnemyAttackController : MonoBehaviour {

	public bool isRange;
	public float attackCountDown;
	float timer;
	public int power;
	public bool attackFlag;
	public Transform bullet;
	public float bulletSpeed;

	public bool isActive;
	public int buffIndex;

	public GameObject buffObject;

	public bool stunFlag;
	public int stunIndex;

	void Start () {
		isActive = true;
		attackFlag = false;
	}

	public void DamageWithStun(){
		if(!stunFlag){
			stunIndex++;
			// Two calls stun the enemy: the first sets stunIndex to 1, the second reaches 2,
			// starts a 2-second stun and resets the count; calls during a stun are ignored.
			if(stunIndex >= 2){
				stunFlag = true;
				stunIndex = 0;
				StartCoroutine(stunEvent());
			}
		}
	}

	IEnumerator stunEvent(){
		yield return new WaitForSeconds(2);
		stunFlag = false;
	}

	void FixedUpdate(){
		// Keeps one Debuff marker as a child while buffIndex is positive and removes it once
		// buffIndex reaches 0.
		if(buffIndex > 0){
			if(buffObject == null){
				buffObject = Instantiate(Resources.Load<GameObject>("Powers/Debuff"));
				buffObject.transform.SetParent(transform);
				buffObject.transform.localPosition = Vector3.zero;
			}
		}else if(buffObject != null){
			Destroy(buffObject);
		}
	}

	public void Debuff(int index){
		// Each debuffed melee hit uses up one point and deals power minus 1.
		buffIndex += index;
	}

	void OnTriggerEnter2D(Collider2D other)
	{
	}

	void OnTriggerExit2D(Collider2D other)
	{
	}

	public void Attack(){
		if(isRange){
			Transform bulletClone = Instantiate(bullet);
			bulletClone.position = transform.position;
			bulletClone.SetParent(null);
			// A constant leftward force, applied once, sends the bullet toward the soldiers.
			bulletClone.GetComponent<Rigidbody2D>().AddForce(new Vector2(-bulletSpeed,0),ForceMode2D.Force);
		}
		attackFlag = false;
		timer = 0;
	}

	void OnDrawGizmos(){
		
		if(!isRange){
			Gizmos.color = Color.red;
			Gizmos.DrawWireSphere((transform.position + Vector3.left*0.15f), 0.6f);
		}
		
	}

	void Update () {
		if(!stunFlag){
			if(isRange){
				RaycastHit2D hit = Physics2D.Raycast(transform.position,Vector2.left,3,1 << LayerMask.NameToLayer("Soldier"));
				// The hit Soldier must have an enabled AttackController before the enemy stops to
				// shoot.
				if(hit.collider != null && hit.collider.gameObject.GetComponent<AttackController>().enabled){
					Debug.Log(hit.transform.gameObject.name);
					GetComponent<Enemy>().positionIndex = 1;
					if(timer >= attackCountDown){
						Attack();
						timer = 0;
					}
				}else{
					GetComponent<Enemy>().positionIndex = 0;
				}
				if(timer < attackCountDown){
					timer += Time.deltaTime;
				}
			}else{
				Collider2D soldierHit = Physics2D.OverlapCircle((transform.position + Vector3.left*0.15f), 0.6f,1 << LayerMask.NameToLayer("Soldier"));
				if(timer < attackCountDown){
					timer += Time.deltaTime;
				}

				// Only a collider tagged Soldier that has a parent counts; when isActive is false
				// the enemy stands at index 2 without attacking.
				if(soldierHit != null && soldierHit.gameObject.tag == "Soldier" && soldierHit.gameObject.transform.parent != null){
					if(!isActive){
						GetComponent<Enemy>().positionIndex = 2;
					}else{
						Debug.Log("Enemy: " + soldierHit.gameObject.name);
						GetComponent<Enemy>().positionIndex = 1;
						if(timer >= attackCountDown){
							if(buffIndex > 0){
								buffIndex--;
								soldierHit.gameObject.GetComponent<Unit>().Damage(power-1);
							}else{
								soldierHit.gameObject.GetComponent<Unit>().Damage(power);
							}
							timer = 0;
						}
					}
				}else{
					if(soldierHit != null){
						Debug.Log(soldierHit.gameObject.name);
					}
					GetComponent<Enemy>().positionIndex = 0;
				}
			}
		}else{
			// A stunned enemy is held at index 2, so Enemy.Update neither walks nor moves it.
			GetComponent<Enemy>().positionIndex = 2;
		}
	}
}
