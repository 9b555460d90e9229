using UnityEngine;

/// <summary>
/// The mission prefabs: a Mission holding its sections as children, laid one after the other along z. A mission
/// ends on its end pickable (PartEndPickable) in the last section; the tutorial ends on its end zone (TutoEndZone).
/// </summary>
public static class MissionsContent
{
	/// <summary>
	/// The tutorial: Dangers' guard looking away at (0, 4) (walk past it, or step into its sight and be caught),
	/// then a short plain section with the end zone across its first row.
	/// </summary>
	public static Mission Tutorial()
	{
		return Host.Asset(() => {
			Mission m = Make("Tutorial", "tutorial", 0, 0, Dangers.Dash, World.Special("Tutorial End", SectionType.EASY, null, World.Rows(World.Plain, 3)));
			TutoEndZone zone = World.On(m.SectionsInMission[1], new GameObject("Tuto End Zone"), 0, 0).AddComponent<TutoEndZone>();
			zone.gameObject.AddComponent<BoxCollider>().size = new Vector3(MapSection.AmplitudeX * GridElement.CaseScale.x, 4, 4);
			return m;
		});
	}

	/// <summary>
	/// Mission n of the given sections (the first one's theme is the mission's), ended by the end pickable on the
	/// case (0, endZ) of the last one.
	/// </summary>
	public static Mission Mission(int n, float timeForPerfect, int endZ, params MapSection[] sections)
	{
		return Host.Asset(() => {
			Mission m = Make("Mission " + n, "mission_" + n, n, timeForPerfect, sections);
			PartEndPickable end = World.On(m.SectionsInMission[sections.Length - 1], new GameObject("Mission End"), 0, endZ).AddComponent<PartEndPickable>();
			end.gameObject.AddComponent<BoxCollider>().size = new Vector3(4, 4, 4);
			end.ScoreAddedOnPickup = 0;
			end.explosionScore = Kit.Add<ParticleSystem>("Explosion", end.transform);
			end.PickUpSound = Kit.Clip();
			end.ScoringSound = Kit.Clip();
			return m;
		});
	}

	/// <summary>
	/// A plain section of the given rows for a mission (not drawn by the collection); its difficulty sets its theme.
	/// </summary>
	public static MapSection Plain(string name, SectionType difficulty, int rows)
	{
		return World.Special(name, difficulty, null, World.Rows(World.Plain, rows));
	}

	static Mission Make(string name, string id, int number, float timeForPerfect, params MapSection[] sections)
	{
		Mission m = Kit.Add<Mission>(name, null);
		m.MissionUniqueID = id;
		m.MissionNumber = number;
		m.TimeForPerfect = timeForPerfect;
		int z = 0;
		foreach (MapSection prefab in sections)
		{
			MapSection s = (MapSection)Object.Instantiate(prefab);
			s.name = prefab.name;
			s.transform.SetParent(m.transform, false);
			s.transform.localPosition = new Vector3(0, 0, z * GridElement.CaseScale.z);
			z += s.SectionLength;
			m.SectionsInMission.Add(s);
		}
		return m;
	}
}
