/*
 * A projectile that spins as it flies. When it touches an Enemy-tagged object it either spawns
 * bombs through BombEffect at the target (when splash is set) or stuns and damages the target,
 * then plays a sound. A Soldier-tagged target takes damageIndex truncated to an int. The bullet is
 * destroyed on any of these contacts and on touching an object named "Bounce".
 */
using UnityEngine;

public class Bullet : MonoBehaviour {

	public bool splash;
	public bool withStun;
	public float damageIndex;

	public GoogleAnalyticsV3 googleAnalytics;

	void Start(){
	}

	void OnTriggerEnter2D(Collider2D other){
		if (other.gameObject.name == "Bounce") {
			Destroy (gameObject);
		}
		if (other.transform.gameObject.tag == "Enemy") {

			if (splash) {
				gameObject.AddComponent<BombEffect> ();
				gameObject.GetComponent<BombEffect> ().margin = 1.5f;
				gameObject.GetComponent<BombEffect> ().CreateBombs (other.transform.position);
			} else {
				if (withStun) {
					other.gameObject.GetComponent<EnemyAttackController> ().DamageWithStun ();
				}
				other.gameObject.GetComponent<Enemy> ().Damage (damageIndex);
			}
			Destroy (gameObject);
			if (GameObject.Find ("S&M")) {
				// The integer overload of Random.Range excludes its upper bound, so this picks a
				// sound from 0 to 3.
				GameObject.Find ("S&M").transform.GetChild (2).GetComponent<OtherSounds> ().PlaySound (Random.Range (0, 4));
			}
		} else if (other.transform.gameObject.tag == "Soldier") {
			other.gameObject.GetComponent<Unit> ().Damage ((int)damageIndex);
			Destroy (gameObject);
		}
	}

	void Update(){
		transform.Rotate (Vector3.forward, Time.deltaTime * -250);
	}
}
