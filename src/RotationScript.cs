using UnityEngine;

/// <summary>
/// Spins the object at rotationSpeed degrees per second on each axis.
/// </summary>
public class RotationScript : MonoBehaviour {

	public Vector3 rotationSpeed;			//speed to rotate the object
	private float startingRotationSpeed;
	public float maxRotationSpeed;			//the max speed for rotational if we speed up. 
	public float speedVariation = 0.2f;		//how much it varies when slowing down and speeding up.
	public bool speedUp;					//check to see if we are in the process of speeding up
	private bool speedDown;					//check to see if we are in the process of speeding down.
	
	private Transform selfTransform;		//transform component of GameObject, quicker that GameObject.transform
	
	void Start()
	{

		// Caches the transform for the per-frame Rotate call.
		selfTransform = transform;			//cache transform
	}
	
	void Update () {
		selfTransform.Rotate(rotationSpeed.x * Time.deltaTime, rotationSpeed.y * Time.deltaTime, rotationSpeed.z *Time.deltaTime);
	}
}
