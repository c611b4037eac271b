/*
 * Pulses the object's x/y scale between 0.6 and 1.5 times its starting scale while Active is true.
 * When Active is false, it eases back to the small size.
 */
using UnityEngine;

public class ScalePingPong : MonoBehaviour {

    public Vector3 FirstPos;
    public Vector3 LastPos;
    public float Speed;
    public bool Active;
    private int LoopPoint = 1;
    // Use this for initialization
    void Start()
    {
        Speed = 1f;
        // Z is fixed at 2 in both bounds. For a starting scale of (1,1), they are (0.6,0.6,2) and
        // (1.5,1.5,2).
        FirstPos = new Vector3(transform.localScale.x * 0.6f, transform.localScale.y * 0.6f, 2);
        LastPos = new Vector3(transform.localScale.x * 1.5f, transform.localScale.y * 1.5f, 2);
        Active = true;
    }
    public void Reset()
    {
        transform.localScale = FirstPos;
    }
    void Update()
    {

        if (Active)
        {

            if (LoopPoint == 1)
            {
                transform.localScale = Vector3.Lerp(transform.localScale, LastPos, Time.deltaTime * Speed);

                // Lerping by deltaTime·Speed only approaches LastPos, so direction flips within
                // 0.3 of it. Only x and y are compared.
                if (Vector3.Distance(new Vector3(transform.localScale.x,transform.localScale.y,0 ), new Vector3(LastPos.x, LastPos.y , 0)) < 0.3f)
                {
                    LoopPoint = 2;
                }
            }
            else
            {
                transform.localScale = Vector3.Lerp(transform.localScale, FirstPos, Time.deltaTime * Speed);
                if (Vector3.Distance(new Vector3(transform.localScale.x, transform.localScale.y,0 ), new Vector3(FirstPos.x, FirstPos.y, 0)) < 0.3f)
                {
                    LoopPoint = 1;
                }
            }
        }
        else
        {
            // Eases back toward FirstPos at twice the normal speed.
            transform.localScale = Vector3.Lerp(transform.localScale, FirstPos, Time.deltaTime * Speed *2);
        }
    }


}
