using UnityEngine;

/// <summary>
/// Re-applies the rotation captured at Start every frame, cancelling any rotation inherited from
/// the parent.
/// </summary>
public class RotationCompensator : MonoBehaviour {

	public Quaternion rotation;
	// Use this for initialization
	void Start () {
		rotation = transform.rotation;
	}
	
	// Update is called once per frame
	void Update () {
		transform.rotation = rotation;
	}
}
