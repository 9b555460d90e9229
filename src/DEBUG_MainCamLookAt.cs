/*
 * Turns this object every frame to face the player's position.
 */
using UnityEngine;

/// <inheritdoc />
public class DEBUG_MainCamLookAt : MonoBehaviour {
  
	void Start () {
    }
	
	
	void Update () {
	    transform.LookAt(PlayerControl.Instance.transform.position);
    }
}
