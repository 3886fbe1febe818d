using System;
using UnityEngine;

/// <summary>
/// Sits on the plane and holds the gates in the order they must be passed. The index of the gate
/// to pass next is static, shared with every checkpoint.
/// </summary>
[Serializable]
public class AvionCheckpoint : MonoBehaviour
{
    [NonSerialized]
    public static int currentCheckpoint;
    public Transform[] checkPointArray;
}
