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

	static string storageFolder;

	static AWSManager()
	{
		Host.Resetting += () => storageFolder = null;
	}

	// Setting: the folder holding the stored objects; default "storage" in the data folder, back to it on Host.Reset.
	public static string StorageFolder
	{
		get { return storageFolder ?? Path.Combine(Application.persistentDataPath, "storage"); }
		set { storageFolder = value; }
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
