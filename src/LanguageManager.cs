/*
 * Localizes registered LocalizedText components by loading one of five inspector-assigned JSON
 * string tables and matching its entries to texts by id. The chosen code is kept in a static field
 * and, when chosen through SelectLanguage, in PlayerPrefs under "SelectedLanguage". The same list
 * of texts can be given ids and exported as a JSON table of their current wording to persistent
 * storage. A few static properties return fixed words for the current language without using the
 * tables. Awake only sets Instance and logs an error, so no language is loaded at startup.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;

[DisallowMultipleComponent]
public class LanguageManager : MonoBehaviour
{

	public static LanguageManager Instance = null;

	private const string saveFilename = "lngs_.txt";

	public string JSONToLoad;
	public string JSON_EN;
	public string JSON_FR;
	public string JSON_ES;
	public string JSON_IT;
	public string JSON_DE;

	/// <summary>
	/// Starts at 0; SwitchLanguage and the LocalizedText_ properties read it, and it changes only
	/// when LoadLanguage by code succeeds.
	/// </summary>
	private static int m_CurrentLanguage;
	public static int CurrentLanguage
	{
		get
		{
			return m_CurrentLanguage;
		}
	}

	public List<LocalizedText> LocalizableTexts = new List<LocalizedText>();

	public void SwitchLanguage()
	{
		// Cycles through codes 0 to 4 and wraps: from 4 the next value is 5, which resets to 0.
		int i = m_CurrentLanguage + 1;

		if(i > 4)
		{
			i = 0;
		}

		SelectLanguage((LanguageCode)i);
	}

	private void SelectLanguage(LanguageCode code)
	{
		LoadLanguage(code);
		PlayerPrefs.SetInt("SelectedLanguage", (int)code);
	}

	private void TryDetectLanguage()
	{

		SystemLanguage l = Application.systemLanguage;


		// Any system language other than the four listed falls back to English.
		switch(l)
		{
			case (SystemLanguage.French):
			SelectLanguage(LanguageCode.FRENCH);
			break;

			case(SystemLanguage.Spanish):
			SelectLanguage(LanguageCode.SPANISH);
			break;

			case(SystemLanguage.Italian):
			SelectLanguage(LanguageCode.ITALIAN);
			break;

			case(SystemLanguage.German):
			SelectLanguage(LanguageCode.GERMAN);
			break;

			default:
			SelectLanguage(LanguageCode.ENGLISH);
			break;

		}
	}

	void Awake()
	{
		Instance = this;
		Debug.LogError("LanguageManager disabled");
		return;
	}

	public void AttributeAllIds()
	{
		// Texts that already have an id keep it. For the rest, the first text in list order with
		// identical wording (possibly the text itself) gives its id; if the id is still empty,
		// AttributeUniqueId() creates a GUID, so texts with the same wording can end up sharing
		// one id.
		foreach(LocalizedText local in LocalizableTexts)
		{
			if(!string.IsNullOrEmpty(local.UniqueId))
			{
				continue;
			}

			foreach(LocalizedText other in LocalizableTexts)
			{
				if(string.Equals(local.DefaultValue, other.DefaultValue))
				{
					local.AttributeUniqueId(other.UniqueId);
					break;
				}
			}

			local.AttributeUniqueId();
		}
	}

	public static string GetSaveFilePath() 
	{
		return Path.Combine(Application.persistentDataPath, saveFilename);
	}

	public void SaveAllDefaultTexts()
	{
		Debug.Log("Saving Default Texts...");

		//Create a list of texts
		List<LocalizedString> localizedStrings = new List<LocalizedString>();

		List<LocalizedText> localizableTexts = new List<LocalizedText>( LocalizableTexts );

		Debug.Log("Found "+localizableTexts.Count+" texts to localize");

		foreach(LocalizedText local in localizableTexts)
		{
			// One entry per text with its id and current wording, so texts that share an id
			// produce duplicate entries.
			localizedStrings.Add(new LocalizedString(local.UniqueId, local.DefaultValue));
		}

		FileStream file = File.Create(GetSaveFilePath());
		// The list is wrapped in LocalizedStringManager because JsonUtility serializes objects,
		// not a bare list; the resulting JSON key is the field name LocalizedItems.
		LocalizedStringManager stringManager = new LocalizedStringManager();

		foreach(LocalizedString lstring in localizedStrings)
		{
			stringManager.LocalizedItems.Add(lstring);
		}

		string serialized = JsonUtility.ToJson(stringManager);
		Debug.Log(serialized);

		using(StreamWriter writer = new StreamWriter(file))
		{ 
			writer.Write(serialized); 
			writer.Close();
		}

		Debug.Log("Saved to "+GetSaveFilePath());
		file.Close();
	}

	/// <summary>
	/// Applies each loaded string to every text with a matching id.
	/// </summary>
	public void LoadLanguage(string json)
	{
		LocalizedStringManager stringManager = JsonUtility.FromJson<LocalizedStringManager>(json);

		int loadedStringsForTexts = 0;

		// Every pair of loaded string and registered text is compared, so one entry updates all
		// texts sharing its id, while texts whose id is absent from the JSON keep their current
		// text.
		foreach(LocalizedString lstring in stringManager.LocalizedItems)
		{
			for(int i = 0; i < LocalizableTexts.Count; i++)
			{
				if( string.Equals(lstring.UniqueId, LocalizableTexts[i].UniqueId))
				{
					LocalizableTexts[i].SetValue(lstring.Value);
					loadedStringsForTexts++;
				}
			}
		}
	}

	public void LoadLanguage(LanguageCode LanguageToLoad)
	{
		// Outside play mode nothing is loaded and the current language stays unchanged.
		if(!Application.isPlaying)
		{
			Debug.LogError("Can only switch language while playing.");
			return;
		}

		// A code with no matching case loads nothing and leaves m_CurrentLanguage as it was.
		switch(LanguageToLoad)
		{
			case LanguageCode.ENGLISH:
			
				LoadLanguage(JSON_EN); 
				m_CurrentLanguage = (int)LanguageToLoad;
				break;

			case LanguageCode.FRENCH:
			
				LoadLanguage(JSON_FR); 
				m_CurrentLanguage = (int)LanguageToLoad;
				break;

			case LanguageCode.SPANISH:
			
				LoadLanguage(JSON_ES); 
				m_CurrentLanguage = (int)LanguageToLoad;
				break;

			case LanguageCode.ITALIAN:
			
				LoadLanguage(JSON_IT); 
				m_CurrentLanguage = (int)LanguageToLoad;
				break;

			case LanguageCode.GERMAN:
			
				LoadLanguage(JSON_DE); 
				m_CurrentLanguage = (int)LanguageToLoad;
				break;
		}
	}

	public static string LocalizedText_Equip
	{
		get
		{
			LanguageCode l = (LanguageCode)CurrentLanguage;

			// Each of these properties maps the current language to a fixed word and returns the
			// English word for any value outside the five cases.
			switch(l)
			{
				case LanguageCode.ENGLISH:		return "EQUIP";
				case LanguageCode.SPANISH:		return "EQUIPAR";
				case LanguageCode.ITALIAN:		return "EQUIP";
				case LanguageCode.GERMAN:		return "AUSRUSTEN";
				case LanguageCode.FRENCH:		return "EQUIPER";
			}

			return "EQUIP";
		}
	}

	public static string LocalizedText_Get
	{
		get
		{
			LanguageCode l = (LanguageCode)CurrentLanguage;

			switch(l)
			{
				case LanguageCode.ENGLISH:		return "GET";
				case LanguageCode.SPANISH:		return "OBTENER";
				case LanguageCode.ITALIAN:		return "OTTENERE";
				case LanguageCode.GERMAN:		return "BEKOMMEN";
				case LanguageCode.FRENCH:		return "OBTENIR";
			}

			return "GET";
		}
	}

	public static string LocalizedText_Buy
	{
		get
		{
			LanguageCode l = (LanguageCode)CurrentLanguage;

			switch(l)
			{
				case LanguageCode.ENGLISH:		return "BUY";
				case LanguageCode.SPANISH:		return "COMPRAR";
				case LanguageCode.ITALIAN:		return "ACQUISTARE";
				case LanguageCode.GERMAN:		return "KAUFEN";
				case LanguageCode.FRENCH:		return "ACHETER";
			}

			return "BUY";
		}
	}

	public static string LocalizedText_Remaining
	{
		get
		{
			LanguageCode l = (LanguageCode)CurrentLanguage;

			switch(l)
			{
				case LanguageCode.ENGLISH:		return "Remaining";
				case LanguageCode.SPANISH:		return "Restante";
				case LanguageCode.ITALIAN:		return "Residuo";
				case LanguageCode.GERMAN:		return "Ubrig";
				case LanguageCode.FRENCH:		return "Restant";
			}

			return "Remaining";
		}
	}

	public static string LocalizedText_Days
	{
		get
		{
			LanguageCode l = (LanguageCode)CurrentLanguage;

			switch(l)
			{
				case LanguageCode.ENGLISH:		return "Days";
				case LanguageCode.SPANISH:		return "Dias";
				case LanguageCode.ITALIAN:		return "Giorni";
				case LanguageCode.GERMAN:		return "Tage";
				case LanguageCode.FRENCH:		return "Jours";
			}

			return "Days";
		}
	}
}

/// <summary>
/// Serializable so JsonUtility can read and write it; a language table must hold an array named
/// LocalizedItems of objects with UniqueId and Value.
/// </summary>
[Serializable]
class LocalizedStringManager
{
	public List<LocalizedString> LocalizedItems = new List<LocalizedString>();
}

[Serializable]
public class LocalizedString
{
	public string UniqueId;
	public string Value;

	public LocalizedString(string uniqueId, string value)
	{
		UniqueId = uniqueId;
		Value = value;
	}
}
