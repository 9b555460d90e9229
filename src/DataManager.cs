using UnityEngine;




public class DataManager : MonoBehaviour 
{		
	private void Awake()
	{
        // Makes sure the user collection exists before Start of other scripts.
        UserCollection.Init();
	}
	
	// Use this for initialization
	private void Start () 
	{
	}
	
	// Update is called once per frame
	private void Update () 
	{
	}
}
