using UnityEngine;
using System;
using UnityEngine.UI;

/// <summary>
/// Marks a UI Text for translation; the text shown in the inspector serves as the default value.
/// </summary>
public class LocalizedText : MonoBehaviour
{
	public string UniqueId;

	public void AttributeUniqueId()
	{
		// An existing id is kept, so ids stay stable across repeated calls.
		if(string.IsNullOrEmpty(UniqueId))
		{
			UniqueId = Guid.NewGuid().ToString();
		}
	}

	public void AttributeUniqueId(string id)
	{
		UniqueId = id;
	}

	/// <summary>
	/// The default value is set trought the inspector. Used when we need to update all Strings Files.
	/// </summary>
	public string DefaultValue
	{
		get
		{
			return GetComponent<Text>().text;
		}
	}

	/// <summary>
	/// Needs a Text component on the same object.
	/// </summary>
	public void SetValue(string value)
	{
		GetComponent<Text>().text = value;
	}
}
