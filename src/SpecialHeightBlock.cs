/*
 * Grid element that carries an AdditionalHeight float, set per instance.
 */
using UnityEngine;

public class SpecialHeightBlock : GridElement {
	public float AdditionalHeight;
}
