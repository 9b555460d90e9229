/*
 * Has empty Start and Update methods and no other members, so it does nothing.
 */
using UnityEngine;

public class Button_ShowScreen : MonoBehaviour
{
    void Start()
    {

    }
	void Update()
    {
	
	}
}
