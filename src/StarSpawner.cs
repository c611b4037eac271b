/*
 * Spawns a star after a random min-to-max wait, at a random x within ±xValue at the spawner's
 * height. It attaches a Star with a random speed between 2 and 3.5. Each coroutine starts the
 * next, so once begun the chain keeps going.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StarSpawner : MonoBehaviour {

    public float xValue;
    public Transform star;
    public float countDown;
    public float min, max;
    public bool isActive;
	// Use this for initialization
	void Start () {
        isActive = true;
        StartCoroutine(SpawnNewStar());
	}
	
    IEnumerator SpawnNewStar()
    {
		Debug.Log("Spawn Star");
        yield return new WaitForSeconds(Random.Range(min,max));
        Transform tempStar = Instantiate(star);
        tempStar.position = new Vector3(Random.Range(-xValue, xValue), transform.position.y, transform.position.z);
        tempStar.gameObject.AddComponent<Star>().speed = Random.Range(2.0f, 3.5f);
        StartCoroutine(SpawnNewStar());
    }

    /// <summary>
    /// Start already sets isActive, so this starts a second chain only if something else has
    /// cleared the flag.
    /// </summary>
    public void Activator()
    {
        if (!isActive)
        {
            isActive = true;
            StartCoroutine(SpawnNewStar());
        }
    }

	// Update is called once per frame
	void Update () {
       
	}
}
