/*
 * Runs a unit's repeating attack. Each frame a timer climbs toward attackCountDown and is drawn as
 * the x scale of a bar under the first child. Once the timer is full, a ranged unit fires a bullet
 * at an enemy found by a rightward raycast, and a melee unit damages an enemy overlapping a
 * circle; the timer then resets to zero. Buff adds charges to buffIndex, and each attack spends
 * one for 1 extra damage. FixedUpdate keeps a "Powers/Buff" visual attached only while charges
 * remain. Passive units skip Update entirely.
 */
using UnityEngine;

public class AttackController : MonoBehaviour {

	public bool isRange;

	/// <summary>
	/// Seconds the timer must reach before an attack, and the divisor for the bar scale; at zero
	/// the scale becomes NaN or infinity.
	/// </summary>
	public float attackCountDown;
	private float timer;

	public int power;
	[HideInInspector]
	public bool attackFlag;

	public Transform bullet;
	public float bulletSpeed;

	public bool isPassive;

	public int buffIndex;
	public GameObject buffObject;

	private Animator characterAnim;

	void Start(){
		characterAnim = GetComponent<Animator> ();
		attackFlag = false;
		// The timer starts full, so the first attack can happen as soon as a target is in range.
		timer = attackCountDown;
	}

	void OnTriggerEnter2D(Collider2D other){
	}

	void OnTriggerExit2D(Collider2D other){
	}

	/// <summary>
	/// Charges accumulate: Buff(2) on a unit holding 1 gives 3, which is enough for three boosted
	/// attacks.
	/// </summary>
	public void Buff(int index){
		buffIndex += index;
	}
	void FixedUpdate(){
		if (buffIndex > 0) {
			if (buffObject == null) {
				// Loaded once and parented at the unit's local origin so it moves with the unit;
				// the null check stops a second copy while charges last.
				buffObject = Instantiate (Resources.Load ("Powers/Buff", typeof(GameObject))) as GameObject;
				buffObject.transform.SetParent (transform);
				buffObject.transform.localPosition = Vector3.zero;
			}
		} else {
			if (buffObject != null) {
				Destroy (buffObject);
			}
		}
	}

	void OnDrawGizmos () {
		if (!isRange) {
			Gizmos.color = Color.red;
			Gizmos.DrawWireSphere (transform.position, 1f);
		}
	}

	/// <summary>
	/// Only ranged units spawn a bullet; for melee this just clears the flag and restarts the
	/// timer. With a charge, a bullet whose damageIndex is 1 leaves with 2, and buffIndex drops
	/// from 1 to 0.
	/// </summary>
	void Attack(){
		if (isRange) {
			Transform bulletTransform = Instantiate (bullet);
			bulletTransform.position = transform.position;

			if (buffIndex > 0) {
				buffIndex--;
				bulletTransform.GetComponent<Bullet>().damageIndex  = bulletTransform.GetComponent<Bullet>().damageIndex + 1;
			}

			// The force is along +x only, so bullets always travel right.
			bulletTransform.GetComponent<Rigidbody2D> ().AddForce (new Vector2 (bulletSpeed, 0), ForceMode2D.Force);

			characterAnim.SetTrigger ("attack");
		} 

		attackFlag = false;
		timer = 0;
	}

	void Update(){
		if (!isPassive) {
			// For example, a timer of 0.5 with a countdown of 2 gives an x scale of 0.25.
			Vector3 updateSliderScale = new Vector3 (timer / attackCountDown, 1f, 1f);
			if (GetComponent<Unit> ().unitName == "Hearth") {
				transform.GetChild (0).gameObject.SetActive (false);

			} else {
				transform.GetChild (0).GetChild (0).transform.localScale = updateSliderScale;
			}
			if (isRange) {
				if (!attackFlag) {
					if (timer < attackCountDown) {
						timer += Time.deltaTime;
					}
					// Looks 10 units to the right and only at objects on the Enemy layer.
					RaycastHit2D hit2D = Physics2D.Raycast (transform.position, Vector2.right, 10, 1 << LayerMask.NameToLayer("Enemy"));
					if (hit2D.collider != null && hit2D.collider.gameObject.GetComponent<EnemyAttackController> () != null) {
						// Enemies at x 11.5 or beyond are ignored even when the ray hits them, and
						// the unit holds its fire.
						if (hit2D.collider.gameObject.transform.position.x < 11.5f) {
							if (timer < attackCountDown) {
								return;
							} else {
								Attack ();
							}
						} else {
							return;
						}
					}
				}
			} else {
				// The melee reach is radius 1.1, slightly wider than the radius-1 gizmo drawn in
				// OnDrawGizmos.
				Collider2D hit = Physics2D.OverlapCircle ((Vector2)transform.position, 1.1f, 1 << LayerMask.NameToLayer("Enemy"));

				// The hit check runs only once the timer is full, so a charged melee unit waits
				// here until an enemy enters the circle.
				if (timer < attackCountDown) {
					timer += Time.deltaTime;
				} else if (hit != null && hit.GetComponent<Collider2D> () != null && hit.gameObject.GetComponent<Enemy> () != null) {
					Debug.Log ("Soldier: " + hit.gameObject.name);
					if (buffIndex > 0) {
						buffIndex--;
						// With power 3, a buffed hit deals 4.
						hit.gameObject.GetComponent<Enemy> ().Damage (power + 1);
					} else {
						hit.gameObject.GetComponent<Enemy> ().Damage (power);
					}
					characterAnim.SetTrigger ("attack");
					timer = 0;
				}
			}
		}
	}
}
