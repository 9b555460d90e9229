using UnityEngine;

/// <summary>
/// Empty MonoBehaviour; neither method does anything.
/// </summary>
public class NewBehaviourScript1 : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
