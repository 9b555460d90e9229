/*
 * Tweens a material's color through FadeColors in an endless loop, with each fade's completion
 * starting the next one.
 */
using UnityEngine;
using System.Collections.Generic;

public class MaterialTintFade : MonoBehaviour {
	public Material MaterialToModify;
	public float FadeDuration = .5f;

	public List<Color> FadeColors = new List<Color>();
	private int colorIndex;



	void Start () {
		FadeToNextColor ();
	}

	public void FadeToNextColor()
	{
		Color from = MaterialToModify.color;
		Color to = FadeColors[colorIndex];
		// The index wraps to 0 after the last color, so three colors run 0, 1, 2, 0 and on.
		colorIndex ++;
		if (colorIndex > FadeColors.Count - 1)
			colorIndex = 0;
		
		LeanTween.value (gameObject, updateMaterial, from, to, FadeDuration).setOnComplete (FadeToNextColor);
	}

	public void updateMaterial(Color c)
	{
		MaterialToModify.color = c;
	}
}
