/*
 * Persists the manager's challenge slots with BinaryFormatter in a file under the app's persistent
 * data path. Saving copies the daily and weekly slots into a ChallengeState and serializes it.
 * Loading deserializes through a binder that accepts only whitelisted types, then hands the state
 * back to the manager's RestoreAllChallenges. Both directions report success and a message through
 * a CHALLENGES_LOADED event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

public class ChallengeLoader
{
	const string saveFilename = "chlngs.sec";

	private ChallengesManager challengeManager;

	public ChallengeLoader(ChallengesManager challengeManager)
	{
		this.challengeManager = challengeManager;
	}

	// Limits the types read from the challenges file to the game's own types and plain data types
	private sealed class ChallengeStateBinder : SerializationBinder
	{
		/// <summary>
		/// Tries the assembly-qualified name first, then falls back to a lookup by name inside the
		/// game's own assembly. Anything unresolved or rejected by IsAllowed throws
		/// SerializationException, which the load's catch turns into a failed load.
		/// </summary>
		public override Type BindToType(string assemblyName, string typeName)
		{
			Type type = Type.GetType(typeName + ", " + assemblyName);
			if (type == null)
				type = typeof(ChallengeState).Assembly.GetType(typeName);

			if (type == null || !IsAllowed(type))
				throw new SerializationException("Unexpected type in challenges file: " + typeName);

			return type;
		}

		/// <summary>
		/// Arrays and generic arguments are checked recursively. For example, List&lt;Challenge&gt;
		/// passes because List&lt;&gt; is a System.Collections.Generic definition and Challenge
		/// lives in the game assembly. Other non-primitive types must come from the game assembly
		/// and must not be delegates.
		/// </summary>
		private static bool IsAllowed(Type type)
		{
			if (type.IsArray)
				return IsAllowed(type.GetElementType());

			if (type.IsEnum || type.IsPrimitive || type == typeof(string) || type == typeof(decimal)
				|| type == typeof(DateTime) || type == typeof(TimeSpan))
				return true;

			if (type.IsGenericType)
			{
				Type def = type.GetGenericTypeDefinition();
				bool allowedDefinition = def == typeof(Nullable<>)
					|| (def.Assembly == typeof(List<>).Assembly && def.Namespace == "System.Collections.Generic")
					|| def.Assembly == typeof(ChallengeState).Assembly;
				if (!allowedDefinition)
					return false;

				return type.GetGenericArguments().All(IsAllowed);
			}

			return type.Assembly == typeof(ChallengeState).Assembly && !typeof(Delegate).IsAssignableFrom(type);
		}
	}

	#region Save & Load

	/// <summary>
	/// Combined fresh on each call, so save and load always agree on the location.
	/// </summary>
	public string GetSaveFilePath()
	{
		return Path.Combine(UnityEngine.Application.persistentDataPath, saveFilename);
	}


	/// <summary>
	/// Save on file the Daily and Weekly Challenges
	/// </summary>
	public void SaveAllChallenges()
	{
		BinaryFormatter bf = new BinaryFormatter();
		// File.Create truncates any existing save before the new data is written.
		FileStream fs = File.Create(GetSaveFilePath());
	
		bool success = true;
		string msg = string.Empty;

		ChallengeState challengeState = new ChallengeState();

		foreach (Challenge c in challengeManager.runningChallenges)
		{
		}


		// Serialize
		challengeState.Daily1 = challengeManager.Daily1;
		// Reads through the manager's getters, which log an error and give null for an empty slot,
		// so an empty slot is saved as null.
		challengeState.Daily2 = challengeManager.Daily2;
		challengeState.Weekly = challengeManager.Weekly;

		try
		{
			bf.Serialize(fs, challengeState);
			msg = "Saved file to : " + GetSaveFilePath();
		}
		catch(Exception err)
		{
			success = false;
			msg = "Unable to serialize Challenges: " + err.ToString();
		}

		fs.Close();
		// The save outcome is broadcast with the success and message keys, the same event and
		// payload shape that loading uses.
		EventManager.Instance.FireEvent(EventType.CHALLENGES_LOADED, new System.Collections.Hashtable() { { "success", success }, { "message", msg } });
	}

	public void LoadAllChallenges()
	{
		bool success = true;
		string msg = string.Empty;

		ChallengeState challengeState = null;
		// A missing file counts as a failure, so the manager's slots stay as they were and get
		// filled with new challenges afterwards.
		if(File.Exists(GetSaveFilePath()))
		{
			BinaryFormatter bf = new BinaryFormatter();
			// The binder must be set before Deserialize so every type in the stream is checked as
			// it is resolved.
			bf.Binder = new ChallengeStateBinder();
			FileStream fs = File.Open(GetSaveFilePath(), FileMode.Open);

			try
			{
				challengeState = (ChallengeState)bf.Deserialize(fs);
				msg = "Loaded file from : " + GetSaveFilePath();
				UnityEngine.Debug.Log(msg);
			}
			catch(Exception err)
			{
				success = false;
				msg = "Unable to deserialize Challenges: " + err.ToString();
				UnityEngine.Debug.Log(msg);
			}

			fs.Close();
		}
		else
		{
			success = false;
			msg = "No file to load at path : " + GetSaveFilePath();
			UnityEngine.Debug.LogWarning(msg);
		}

		// On any failure the manager is left untouched, and the event below still fires so
		// listeners learn the outcome.
		if(success && challengeState != null)
		{
			challengeManager.RestoreAllChallenges(challengeState);
		}

		EventManager.Instance.FireEvent(EventType.CHALLENGES_LOADED, new System.Collections.Hashtable() { {"success", success}, {"message", msg} });
	}

	#endregion



	#region  ChallengeMemory

	public void SaveChallengeMemory()
	{
		UnityEngine.Debug.Log("TODO Save memory");
	}

	public void LoadChallengeMemory()
	{
		UnityEngine.Debug.Log("TODO Load memory");
	}

	#endregion
}
