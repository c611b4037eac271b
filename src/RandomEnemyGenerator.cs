/*
 * Turns on one randomly chosen child and turns off the others.
 */
using UnityEngine;

public class RandomEnemyGenerator : MonoBehaviour {

    // Use this for initialization
    void Start()
    {
        // Picks 0, 1 or 2. If there are fewer children than the picked index, every child ends up
        // inactive.
        int selectedIndex = Random.Range(0, 3);
        for (int i = 0; i < transform.childCount; i++)
        {
            if (i == selectedIndex)
            {
                transform.GetChild(i).gameObject.SetActive(true);
            }
            else
            {
                transform.GetChild(i).gameObject.SetActive(false);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
