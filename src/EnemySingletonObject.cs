using UnityEngine;

/// <summary>
/// Gives a single reachable instance through EnemySingleton; it has no behaviour of its own.
/// </summary>
public class EnemySingletonObject : EnemySingleton<EnemySingletonObject>
{

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
