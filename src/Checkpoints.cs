/*
 * A gate trigger that advances the race when the object tagged "Avion" flies through it, but only
 * if this gate is the one at the player's AvionCheckpoint.currentCheckpoint index. OnTriggerEnter
 * moves that shared static index on, wrapping to 0 after the last gate, and sends "Kapija" to the
 * player. It then updates numbered scene markers found by name, and on levels 7 and 1 it also
 * switches lights or hint renderers. Update then shrinks the passed gate each frame until it
 * destroys itself. Start must run first, because it fills the static playerTransform that every
 * gate reads.
 */
using System;
using UnityEngine;

[Serializable]
public class checkpoints : MonoBehaviour
{
    public Component[] children;
    [NonSerialized]
    public static GameObject parent;
    [NonSerialized]
    public static GameObject sijalica;
    /// <summary>
    /// Per-trigger gate indices, used only to build the names of scene objects to toggle.
    /// </summary>
    private int currentKapija;
    private int previousKapija;
    private int nextKapija;
    public int degreesPerSecond = 20;
    public float rotationDegreesAmount = 90;
    public float totalRotation;
    public bool checkpointDestroyed;
    [NonSerialized]
    public static Transform playerTransform;
    
    public virtual void Start()
    {
        // The field is static, so each gate's Start overwrites it with the same player; this
        // throws if no object is tagged "Avion".
        playerTransform = GameObject.FindGameObjectWithTag("Avion").transform;
        checkpointDestroyed = false;
    }
    
    public virtual void Update()
    {
        if (checkpointDestroyed)
        {
            // The shrink is per frame, not per second. A y scale of 1 falls by 0.04 each frame, so
            // it drops below zero after about 26 frames.
            transform.localScale = transform.localScale - new Vector3(0.002F, 0.04F, 0.05F);
            if (transform.localScale.y < 0)
            {
                Destroy(gameObject);
            }
        }
    }
    
    public virtual void OnTriggerEnter(Collider other)
    {
        if (!other.CompareTag("Avion"))
        {
            return;
        }
        // A gate hit out of order does nothing, because only the transform stored at the current
        // index qualifies.
        if (transform == ((AvionCheckpoint) playerTransform.GetComponent(typeof(AvionCheckpoint))).checkPointArray[AvionCheckpoint.currentCheckpoint].transform)
        {
            checkpointDestroyed = true;
            // With 5 gates, passing the gate at index 4 wraps the index back to 0 instead of
            // stepping to 5.
            if (AvionCheckpoint.currentCheckpoint + 1 < ((AvionCheckpoint) playerTransform.GetComponent(typeof(AvionCheckpoint))).checkPointArray.Length)
            {
                AvionCheckpoint.currentCheckpoint++;
            }
            else
            {
                AvionCheckpoint.currentCheckpoint = 0;
            }
            currentKapija = AvionCheckpoint.currentCheckpoint;
            // The previous index wraps backwards. With 5 gates, current 0 gives previous 4, and
            // current 3 gives previous 2.
            previousKapija = (currentKapija > 0 ? currentKapija : ((AvionCheckpoint) playerTransform.GetComponent(typeof(AvionCheckpoint))).checkPointArray.Length) - 1;
            nextKapija = AvionCheckpoint.currentCheckpoint + 1;
            // Calls every Kapija method on the player's components; in avion that counts down the
            // remaining gates.
            playerTransform.SendMessage("Kapija");
            // Scene objects are found by name plus index. The names must exist for the previous
            // and current index, or the lookup returns null and this call throws. After the last
            // gate the next one is the first, which may already have shrunk away.
            GameObject nextGate = GameObject.Find("/Kapije/CheckPintTrigger" + nextKapija);
            if (nextGate)
            {
                nextGate.renderer.material.color = Color.red;
            }
            GameObject.Find("/font/Text_" + previousKapija).renderer.enabled = false;
            GameObject.Find("/font/Text_" + currentKapija).renderer.enabled = true;
            switch (Application.loadedLevel)
            {
                case 7:
                    GameObject.Find("L" + previousKapija).light.enabled = false;
                    GameObject.Find("L" + currentKapija).light.enabled = true;
                    break;
                case 1:
                    GameObject.Find("/help/hit" + currentKapija).renderer.enabled = false;
                    // Only hint objects with indices below 5 are looked up, so the last gate on
                    // level 1 enables no next hint.
                    if (nextKapija < 5)
                    {
                        GameObject.Find("/help/hit" + nextKapija).renderer.enabled = true;
                    }
                    break;
            }
        }
    }
    
    /// <summary>
    /// Rebuilds the rotation from the z Euler angle alone, so any x or y tilt is dropped. At 20
    /// degrees per second and a 0.02 s frame it adds 0.4 degrees; it must be called every frame to
    /// keep turning.
    /// </summary>
    public virtual void SwingOpen()
    {
        float z = transform.rotation.eulerAngles.z;
        transform.rotation = Quaternion.AngleAxis(z + Time.deltaTime * degreesPerSecond, Vector3.forward);
        totalRotation += Time.deltaTime * degreesPerSecond;
        Debug.Log(totalRotation);
    }
    
    public virtual GameObject findChildWithTag(string tagToFind)
    {
        return findChildWithTag(tagToFind, gameObject);
    }
    
    /// <summary>
    /// The transforms searched include startingObject itself, and the first one whose tag matches
    /// wins. Returns null if none match.
    /// </summary>
    public virtual GameObject findChildWithTag(string tagToFind, GameObject startingObject)
    {
        Component[] componentsInChildren = startingObject.GetComponentsInChildren(typeof(Transform));
        int index = 0;
        while (index < componentsInChildren.Length)
        {
            Component component = componentsInChildren[index];
            Transform childTransform = component as Transform;
            if (childTransform.gameObject.tag == tagToFind)
            {
                return childTransform.gameObject;
            }
            index++;
        }
        return null;
    }
    
    public virtual void visualAid()
    {
    }
    
    public virtual void Main()
    {
    }
}
