// Stand-in for AWSManager, the storage server (S3) behind ConfigManager: objects are files in the folder StorageFolder names.
using System;
using System.IO;
using UnityEngine;

public class AWSManager
{
	[Serializable]
	public class AWSResult
	{
		public string errorMessage;

		public bool IsError() { return !string.IsNullOrEmpty(errorMessage); }
	}

	public static AWSManager Instance = new AWSManager();

	// The folder holding the stored objects: "storage" in the data folder.
	public static string StorageFolder
	{
		get { return Path.Combine(Application.persistentDataPath, "storage"); }
	}

	public void GetObjectFromS3(string key, Action<string> callback)
	{
		string path = Path.Combine(StorageFolder, key);
		if (File.Exists(path))
		{
			callback(File.ReadAllText(path));
		}
		else
		{
			string message = "Object " + key + " is missing from storage";
			callback("{\"errorMessage\":" + System.Text.Json.JsonSerializer.Serialize(message) + "}");
		}
	}
}
