using System;
using UnityEngine;

/// <summary>
/// Marks a missile prefab that deals damage; the launcher only checks for it.
/// </summary>
[Serializable]
public class Damage : MonoBehaviour
{
}
