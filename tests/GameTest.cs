using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of the tests: each test gets a fresh data folder and the scenes play/ registers. A test may write
/// PlayerPrefs (or the data folder) before Launch() loads the entry scene, then drives the game with
/// Do(commands), which returns what was printed (game logs and "look").
/// </summary>
public abstract class GameTest : IDisposable
{
	protected readonly string DataPath = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

	protected GameTest()
	{
		Restart();
	}

	/// <summary>
	/// As a new launch on the same data folder: Host.Reset (PlayerPrefs reread from the folder), scenes registered.
	/// </summary>
	protected void Restart()
	{
		ResetGameStatics();
		Host.Reset(DataPath, 0);
		Scenes.Register();
	}

	static List<KeyValuePair<FieldInfo, object>> s_Statics;

	/// <summary>
	/// A new process starts with the game's static fields as initialised: puts back their first values (events emptied).
	/// </summary>
	static void ResetGameStatics()
	{
		if (s_Statics == null)
		{
			s_Statics = new List<KeyValuePair<FieldInfo, object>>();
			foreach (Type type in typeof(GameManager).Assembly.GetTypes())
			{
				if (type.ContainsGenericParameters)
					continue;
				foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!field.IsLiteral && !field.IsInitOnly)
						s_Statics.Add(new KeyValuePair<FieldInfo, object>(field, field.GetValue(null)));
				}
			}
		}
		foreach (KeyValuePair<FieldInfo, object> s in s_Statics)
			s.Key.SetValue(null, s.Value);
	}

	/// <summary>
	/// Only World's plain sections (Plain, River Start, River, River End of each difficulty) are drawn after the
	/// scene's first one, so no guard or trap of another part lies on the way. After Restart, before Launch.
	/// </summary>
	protected static void PlainSectionsOnly()
	{
		string[] plain = { " Plain", " River Start", " River", " River End" };
		World.Collection.Sections.RemoveAll(s => !Array.Exists(plain, p => s.name == s.m_SectionType + p));
	}

	/// <summary>
	/// A returning player: TutoDone (and any prefs set before) saved, then a new launch on the same folder; Launch() loads it.
	/// </summary>
	protected void ReturningPlayer()
	{
		PlayerPrefs.SetInt("TutoDone", 1);
		PlayerPrefs.Save();
		Restart();
	}

	protected void Launch()
	{
		Host.LoadScene(Scenes.Entry);
	}

	protected string Do(params string[] commands)
	{
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try
		{
			foreach (string command in commands)
				Driver.Execute(command);
		}
		finally
		{
			Console.SetOut(console);
		}
		return output.ToString();
	}

	public void Dispose()
	{
		if (Directory.Exists(DataPath))
			Directory.Delete(DataPath, true);
	}
}
