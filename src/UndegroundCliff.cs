using UnityEngine;

/// <summary>
/// Marks an underground cliff block of the ground, which is left out of the height map.
/// </summary>
public class UndegroundCliff : MonoBehaviour {
}
