using UnityEngine;

public class TranslationScript : MonoBehaviour {

    public Vector3 MovementSpeed;

    // Use this for initialization
    void Start () {
	
    }
	
    // Update is called once per frame
    void Update () {
        // MovementSpeed is per second, scaled by the frame time, so speed does not depend on
        // frame rate.
        transform.Translate( MovementSpeed * Time.deltaTime );
    }
}
