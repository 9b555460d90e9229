using UnityEngine;

public class InputManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Debug probe: logs whatever collider lies under the pointer within 500 units while the
		// button is held.
		if(Input.GetMouseButton(0))
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;

			if(Physics.Raycast(ray, out hit, 500f))
			{
				if(hit.collider != null)
				{
					Debug.Log("Touched : "+hit.collider.name);
				}
			}
		}
	}
}
