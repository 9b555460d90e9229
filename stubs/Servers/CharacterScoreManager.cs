// Stand-in for CharacterScoreManager, the game's code-validation server: every code is refused, with an error message and no reward, answered on the next frame.
using System;
using System.Collections.Generic;
using UnityEngine;

public class CharacterScoreManager
{
	public class ValidateTokenResult
	{
		public string errorMessage;
		public string reward;
	}

	public static CharacterScoreManager Instance = new CharacterScoreManager();

	static readonly List<Action> pending = new List<Action>();

	static CharacterScoreManager()
	{
		Host.Resetting += () => pending.Clear();
		Host.TweenStep += () =>
		{
			Action[] answers = pending.ToArray();
			pending.Clear();
			foreach (Action answer in answers)
				answer();
		};
	}

	public void ValidateToken(string token, Action<ValidateTokenResult> callback)
	{
		Debug.Log("CharacterScoreManager: ValidateToken " + token);
		ValidateTokenResult result = new ValidateTokenResult { errorMessage = "Code " + token + " refused", reward = string.Empty };
		pending.Add(() => callback(result));
	}
}
