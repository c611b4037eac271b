using UnityEngine;

/// <summary>
/// Identifier and type tags attached to a GameObject.
/// </summary>
public class Properties : MonoBehaviour {

    public string id;
    public string type;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
