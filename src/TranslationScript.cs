using UnityEngine;

public class TranslationScript : MonoBehaviour {

    public Vector3 MovementSpeed;

    // Use this for initialization
    void Start () {
	
    }
	
    // Update is called once per frame
    void Update () {
        // The movement is per frame, not per second, so speed depends on frame rate.
        transform.Translate( MovementSpeed );
    }
}
