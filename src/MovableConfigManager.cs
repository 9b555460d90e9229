using UnityEngine;

/// <summary>
/// Placeholder component; it holds no state or behaviour.
/// </summary>
public class MovableConfigManager : MonoBehaviour 
{
	public MovableConfigManager()
	{
		
	}

	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
}
