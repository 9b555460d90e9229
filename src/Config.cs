/*
 * A serializable config payload holding a version and two parameters. It inherits error reporting
 * from the AWS result type and round-trips through Unity's JsonUtility.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Config : AWSManager.AWSResult
{
    
	public string version;
	
	public int param_int;
	public double param_float;
    
    public string SaveToJsonString(){
        return JsonUtility.ToJson(this);
    }

    public static Config CreateFromJSON(string jsonString)
    {
        return JsonUtility.FromJson<Config>(jsonString);
    }
        
}
