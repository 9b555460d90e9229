/*
 * Groups MapSections of one theme into a part addressed by part-local z, using the same
 * cumulative-length lookup as the map manager. AddSectionToPart sets each section's offset to the
 * part length before it and collects its moving objects. Height and type queries route z to the
 * covering section and fall back to 500 and OBSTACLE past the end. Occupant lookup scans the
 * collected objects by x and z.
 */
using UnityEngine;
using System.Collections.Generic;

public class MapPart : Snappable {

	public MapThemes PartTheme;
	
	public List<MapSection> EntirePart = new List<MapSection>();
	/// <summary>
	/// Parallel to EntirePart; entry i of each describes the same section.
	/// </summary>
	public List<int> MapSectionLengths = new List<int>();

	// The list of all AI thats are currently active
	public List<Interactable> CurrentActiveMovingObjects = new List<Interactable>();
	
	public int CurrentPartLength { get {
			int currentLength = 0;
			for (int i = 0; i < MapSectionLengths.Count; i++) {
				currentLength += MapSectionLengths[i];
			}
			return currentLength;
		} }

	/// <summary>
	/// Example with lengths 10 and 15: z=12 selects the second section, and z=25 returns null.
	/// </summary>
	public MapSection GetMapSectionForZ(int z) {
		
		int mapLength = 0;
		
		for (int i = 0; i < MapSectionLengths.Count; i++) {
			mapLength += MapSectionLengths[i];
			if(z < mapLength) {
				return EntirePart[i];
			}
		}
		
		return null;
	}
	
	public float GetCaseHeight(Vector3 t) {
		return GetCaseHeight((int)t.x, (int)t.y, (int)t.z);
	}
	
	public float GetCaseHeight(int x, int y, int z) {
		MapSection section = GetMapSectionForZ(z);
		
		if(section != null) {
			return section.GetCaseHeight(x,y,z-section.GlobalMapOffset);
		}
		
		return 500; // Default Return
	}
	
	public CaseType GetCaseType(Vector3 t) {
		return GetCaseType((int)t.x, (int)t.y, (int)t.z);
	}
	
	public CaseType GetCaseType(int x, int y, int z) {
		MapSection section = GetMapSectionForZ(z);
		
		if(section != null) {
			return section.GetCaseType(x,y,z-section.GlobalMapOffset);
		}
		
		return CaseType.OBSTACLE; // Default Return
	}
	
	public MovableObject GetMovableOnCase(Vector3 t) {
		return GetMovableOnCase((int)t.x, (int)t.y, (int)t.z);
	}
	public MovableObject GetMovableOnCase(int x, int y, int z) {
		
		foreach(MovableObject mov in CurrentActiveMovingObjects) {
			// Only x and z are compared; y is ignored.
			if(mov.CurrentGridCase.x == x && mov.CurrentGridCase.z == z) {
				return mov;
			}
		}
		return null;
	}
	
	
	public int AddSectionToPart(MapSection section) {

		// A section whose theme differs from PartTheme is not added, and -1 is returned instead of
		// a length.
		if(section.m_SectionTheme != PartTheme) {
			Debug.LogError(name + " Can't add a section with a different Theme than the part.");
			return -1;
		}
		int currMapLength = CurrentPartLength;
		section.GlobalMapOffset = currMapLength;
		EntirePart.Add(section);
		
		MapSectionLengths.Add(section.SectionLength);
		
		// Add MovingObjects
		CurrentActiveMovingObjects.AddRange(section.ActiveMovingObjects);
		
		// Returns the new part length, e.g. 10 existing plus 15 gives offset 10 and returns 25.
		return currMapLength + section.SectionLength;
	}
	
	public delegate void AlertInPart();
	
	public event AlertInPart OnAlertTriggered;
	

}
