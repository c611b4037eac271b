/*
 * Spawns the level's enemies over time. Awake collects the enemy prefabs under Enemies, and
 * CreateEnemyList expands the static enemyCounts into a pool with one entry per enemy to spawn.
 * The SpawnEnemy coroutine waits a random interval that shortens as the level progresses, takes a
 * random entry out of the pool, places it at a lane child chosen by lane weights and restarts
 * itself. EnemyDeath counts kills, starts the win once the target is met and the pool is empty,
 * and gives weight back to the dead enemy's lane.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EnemySpawner : MonoBehaviour {

	public List<Transform> allEnemies;
	/// <summary>
	/// Entry i is how many copies of child i under Enemies go into the pool, so it needs no more
	/// entries than there are children.
	/// </summary>
	public static int[] enemyCounts;

	public int enemyLimit;
	public List<Transform> enemyList;
	/// <summary>
	/// Lane weights for lanes 0 to 4, lowered when an enemy spawns in a lane and raised again when
	/// one there dies.
	/// </summary>
	public int slot1;
	public int slot2;
	public int slot3;
	public int slot4;
	public int slot5;
	public int slot6;

	public Transform[] enemySet1;

	public float countDown;
	public float min;
	public float max;

	public int createdEnemyCount;

	public static int maxEnemyIndex;
	public static int targetEnemyCount;
	public int destroyedEnemy;

	public static int thisLevel;

	public int spawnedEnemyCount;

	public int level;

	public int randomIndex;

	public GoogleAnalyticsV3 googleAnalytics;

	void Awake(){
		GameObject go = GameObject.Find("Enemies");
		enemyList = new List<Transform>();
		for (int i = 0; i < go.transform.childCount; i++) {
			enemyList.Add(go.transform.GetChild(i));
		}
	}

	void CreateEnemyList(){
		allEnemies = new List<Transform>();
		for (int i = 0; i < enemyCounts.Length; i++) {
			// Example: enemyCounts of 2 and 1 give a pool of two copies of child 0 and one of
			// child 1.
			for (int j = 0; j < enemyCounts[i]; j++) {
				allEnemies.Add(enemyList[i]);
			}
		}
		Debug.Log("Created Enemy Count: " + allEnemies.Count);
	}

	void CheckMaxMin(){
		// Example: 12 spawned of a target of 20 is 0.6, so the next wait is 3.5 to 5.5 seconds.
		if(spawnedEnemyCount/(float)targetEnemyCount < .20f){
			min = 4;
			max = 7;
		}else if(spawnedEnemyCount/(float)targetEnemyCount < .55f){
			min = 3.5f;
			max = 6.5f;
		}else if(spawnedEnemyCount/(float)targetEnemyCount < .75f){
			min = 3.5f;
			max = 5.5f;
		}else{
			min = 3;
			max = 4.5f;
		}
	}

	void Start () {
		googleAnalytics = GameObject.Find("GAv3").GetComponent<GoogleAnalyticsV3>();
		googleAnalytics.LogScreen("Level" + thisLevel.ToString());
		CreateEnemyList();
		spawnedEnemyCount = 0;
		destroyedEnemy = 0;
		level = 1;
		createdEnemyCount = 0;

		StartCoroutine(SpawnEnemy());
	}

	public void EnemyDeath(int slotNum){
		destroyedEnemy++;
		// The win needs both enough kills and an empty pool.
		if(destroyedEnemy >= targetEnemyCount && allEnemies.Count == 0){
			if(GameObject.Find("S&M")){
				GameObject.Find("S&M").transform.GetChild(1).GetComponent<SoundManager>().PlaySound(4);
			}

			// The stored Level is only raised, never lowered by replaying an earlier level.
			if(thisLevel >= PlayerPrefs.GetInt("Level")){
				PlayerPrefs.SetInt("Level", thisLevel);
			}

			GameObject.Find("Main Camera").GetComponent<DragDropCannon>().WinEvents();
		}

		// Lanes 0 to 4 map to slot1 to slot5.
		switch(slotNum){
		case 0:
			slot1 += randomIndex;
			break;
		case 1:
			slot2 += randomIndex;
			break;
		case 2:
			slot3 += randomIndex;
			break;
		case 3:
			slot4 += randomIndex;
			break;
		case 4:
			slot5 += randomIndex;
			break;
		}
	}

	IEnumerator SpawnEnemy(){
		CheckMaxMin();
		yield return new WaitForSeconds(Random.Range(min,max));

		Debug.Log("targetEnemyCount: " + targetEnemyCount);
		if(spawnedEnemyCount < targetEnemyCount){
			int lane = Random.Range(0,5);
			// Weighted lane pick: pick falls in a lane's slice of the summed weights and that lane
			// loses randomIndex weight, so busy lanes grow less likely.
			int weightSum = slot1+slot2+slot3+slot4+slot5;
			int pick = Random.Range(0,weightSum);
			// When the summed weight is not above maxEnemyIndex, or the pool is empty, nothing
			// spawns this round but the coroutine still reschedules.
			if(weightSum > maxEnemyIndex && allEnemies.Count > 0){
				int poolIndex = Random.Range(0,allEnemies.Count);
				Transform enemyClone = Instantiate(allEnemies[poolIndex]);
				// Remove takes out the first equal entry; copies of the same prefab are equal, so
				// the pool count still drops by one.
				allEnemies.Remove(allEnemies[poolIndex]);
				spawnedEnemyCount++;


				enemyClone.SetParent(GameObject.Find("AllEnemies").transform);
				enemyClone.GetComponent<Enemy>().enabled = true;
				enemyClone.GetComponent<EnemyAttackController>().enabled = true;
				// Example: weights 3 and 2 for the first lanes with pick 4 fall in slot2's range
				// from 3 to 5, so lane 1 is used.
				if(pick >= 0 && pick < slot1){
					lane = 0;
					slot1 -= randomIndex;
				}else if(pick >= slot1 && pick < slot1+slot2){
					lane = 1;
					slot2 -= randomIndex;
				}else if(pick >= slot1+slot2 && pick < slot1+slot2+slot3){
					lane = 2;
					slot3 -= randomIndex;
				}else if(pick >= slot1+slot2+slot3 && pick < slot1+slot2+slot3+slot4){
					lane = 3;
					slot4 -= randomIndex;
				}else if(pick >= slot1+slot2+slot3+slot4 && pick < slot1+slot2+slot3+slot4+slot5){
					lane = 4;
					slot5 -= randomIndex;
				}
				enemyClone.GetComponent<Enemy>().slotNumber = lane;

				enemyClone.GetComponent<Enemy>().speed = Random.Range(0.3f,0.5f);
				// Lane i spawns at child i of this object.
				enemyClone.transform.position = transform.GetChild(lane).transform.position;

			}

		}

		if(allEnemies.Count == 0){
			Debug.Log("FINISH");
		}
		// Rescheduling continues after the pool is empty, so the loop runs until this object is
		// gone.
		StartCoroutine(SpawnEnemy());
	}

	public void CheckEnemies(){
		GameObject go = GameObject.Find("AllEnemies");
		for (int i = 0; i < go.transform.childCount; i++) {
		}
	}

	void Update () {
	
	}
}
