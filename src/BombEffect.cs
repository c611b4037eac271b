/*
 * Spawns a plus-shaped burst of five bullet prefabs around a point, each of which fades out and
 * removes itself on its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class BombEffect : MonoBehaviour
{
    public float margin;
    public  GameObject bomb;
    public GameObject originObject;
    // Use this for initialization
    void Start()
    {
       
    }

    /// <summary>
    /// Loads "Powers/Bullet" five times and places the copies at origin and at origin offset by
    /// margin along +x, −x, +y and −y. For example, margin 1.5 at (0,0,0) gives (0,0), (1.5,0),
    /// (−1.5,0), (0,1.5) and (0,−1.5). FadeOutDestroy on each copy lerps its sprite alpha toward
    /// zero and destroys it below 0.1.
    /// </summary>
    public void CreateBombs(Vector3 origin)
    {
        var shot = Instantiate(Resources.Load<GameObject>("Powers/Bullet"));
        shot.transform.position = origin;
        shot.AddComponent<FadeOutDestroy>();
       
        var shot2 = Instantiate(Resources.Load<GameObject>("Powers/Bullet"));
        shot2.transform.position = new Vector3(origin.x+margin, origin.y, origin.z);
        shot2.AddComponent<FadeOutDestroy>();

        var shot3 = Instantiate(Resources.Load<GameObject>("Powers/Bullet"));
        shot3.transform.position = new Vector3(origin.x-margin, origin.y, origin.z);
        shot3.AddComponent<FadeOutDestroy>();

        var shot4 = Instantiate(Resources.Load<GameObject>("Powers/Bullet"));
        shot4.transform.position = new Vector3(origin.x, origin.y + margin, origin.z);
        shot4.AddComponent<FadeOutDestroy>();

        var shot5 = Instantiate(Resources.Load<GameObject>("Powers/Bullet"));
        shot5.transform.position = new Vector3(origin.x, origin.y - margin, origin.z);
        shot5.AddComponent<FadeOutDestroy>();

    }
    // Update is called once per frame
    void Update()
    {
    }
}
