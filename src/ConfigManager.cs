/*
 * Holds the remote configuration and hands it to callers. FetchConfigFile asks the AWS manager for
 * config.json and parses it. It stores the result only when parsing reports no error, then passes
 * the current config to the callback either way. Instance is a singleton, guarded by a lock, that
 * is found in the scene or else created. A created one survives scene loads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;

public class ConfigManager : MonoBehaviour  {

	private static ConfigManager _instance;
	private static object _lock = new object();
    
    
    public Config config{
        get;private set;
    }

	/// <summary>
	/// On a fetch error the callback still receives the previously stored config. That is null if
	/// no fetch has succeeded yet.
	/// </summary>
	public void FetchConfigFile(Action <Config> Callback)
	{
        AWSManager.Instance.GetObjectFromS3("config.json", configRaw=>
        {
            Config fetchedConfig = Config.CreateFromJSON(configRaw);
            if (fetchedConfig.IsError())
            {
                Debug.LogError("Error while fetching config file: " + fetchedConfig.errorMessage);
            }
            else
            {
                config = fetchedConfig; 
            }
            
           if(Callback !=  null)
           {
               Callback(config);
           }
        
        });
	}
    
    
    public static ConfigManager Instance
    {
        get 
        {
            lock(_lock)
            {
                if (_instance == null)
                {
                    _instance = (ConfigManager) FindObjectOfType(typeof(ConfigManager));
                    
                     // When duplicates exist, it logs an error and returns whichever object
                     // FindObjectOfType picked, without creating a new one.
                     if (FindObjectsOfType(typeof(ConfigManager)).Length > 1)
                     {
                         Debug.LogError("[Singleton] Something went really wrong  - there should never be more than 1 singleton! Reopenning the scene might fix it.");
                         return _instance;
                     }
                       
                     if (_instance == null)
                     {
                         GameObject singleton = new GameObject();
                         _instance = singleton.AddComponent<ConfigManager>();
                         singleton.name = "(singleton) "+ typeof(ConfigManager).ToString();
                   
                         // Only an object created here is marked DontDestroyOnLoad. One already
                         // placed in the scene keeps its normal scene lifetime.
                         DontDestroyOnLoad(singleton);
                   
                         Debug.Log("[Singleton] An instance of " + typeof(ConfigManager) + 
                             " is needed in the scene, so '" + singleton + 
                             "' was created with DontDestroyOnLoad.");
                     } 
                }
                
                return _instance;
            }
        }
    }
}
