using UnityEngine;

/// <summary>
/// Marks a cascade block of the ground, which is left out of the height map.
/// </summary>
public class Cascade : MonoBehaviour {
}
