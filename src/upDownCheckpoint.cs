/*
 * Oscillates the object by a cosine around its start position, vertically or, with xTranslate,
 * diagonally.
 */
using UnityEngine;

public class upDownCheckpoint : MonoBehaviour
{
    public float radius = 2;
    public float speed = 1;
    public bool xTranslate = false;

    private bool offsetIsCenter = true;
    public Vector3 offset;

    public void Start()
    {
        // offsetIsCenter is private and stays true, so any inspector offset gets replaced.
        if (offsetIsCenter)
            offset = transform.position;
    }

    public void Update()
    {
        // Both axes share one cosine, so motion is a diagonal line, not a circle.
        if(xTranslate)
            transform.position = new Vector3(radius*Mathf.Cos(Time.time * speed) + offset.x, radius * Mathf.Cos(Time.time * speed) + offset.y, offset.z);
        else
            transform.position = new Vector3(offset.x, radius * Mathf.Cos(Time.time * speed) + offset.y, offset.z);

    }
}
