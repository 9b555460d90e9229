using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Cycles the material colour through FadeColors forever, each fade chaining the next. The list
/// must not be empty.
/// </summary>
public class MaterialTintFade : MonoBehaviour {
	public Material MaterialToModify;
	public float FadeDuration = .5f;

	public List<Color> FadeColors = new List<Color>();
	private int currentColor;



	void Start () {
		FadeToNextColor ();
	}

	public void FadeToNextColor()
	{
		Color a = MaterialToModify.color;
		Color b = FadeColors[currentColor];
		currentColor ++;
		// Wraps back to the first colour after the last one.
		if (currentColor > FadeColors.Count - 1)
			currentColor = 0;
		
		LeanTween.value (gameObject, updateMaterial, a, b, FadeDuration).setOnComplete (FadeToNextColor);
	}

	public void updateMaterial(Color c)
	{
		MaterialToModify.color = c;
	}
}
