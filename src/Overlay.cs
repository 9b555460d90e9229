using UnityEngine;

/// <summary>
/// Base type for overlays; it has no behaviour.
/// </summary>
public class Overlay : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
