/*
 * A spinning star. While positionIndex is 0 it falls toward y -6 at speed and is destroyed just
 * above that line. Otherwise it spins faster and flies ten times as fast toward the "Coins"
 * object's position, captured at Start, and is destroyed within 0.2 of it.
 */
using UnityEngine;

public class Star : MonoBehaviour {

    public float minY;
    public float speed;

	public int positionIndex;
    public Vector3 truePos;
	// Use this for initialization
	void Start () {
		
		truePos=GameObject.Find("Coins").transform.position;
        minY = -6.0f;
	}
	
	// Update is called once per frame
	void Update () {
		if (positionIndex == 0)
		{
			transform.Rotate(new Vector3(0, 0, Time.deltaTime * speed * 50));
			if (transform.position.y < minY + 0.2f)
			{
				Destroy(gameObject);
			}
			else
			{
				transform.position = Vector3.MoveTowards(transform.position, new Vector3(transform.position.x, minY, transform.position.z), Time.deltaTime * speed);
			}
		}
		else
		{
			transform.Rotate(new Vector3(0, 0, Time.deltaTime * speed * 100));
			transform.position=Vector3.MoveTowards(transform.position,truePos,Time.deltaTime*speed*10);
			if (Vector3.Distance(transform.position, truePos) < 0.2f)
			{
				Destroy(gameObject);
			}
		}
    }
}
