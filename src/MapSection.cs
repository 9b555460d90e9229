/*
 * Holds one strip of the level grid, AmplitudeX cases wide and SectionLength cases deep, and
 * answers height and case-type queries for it from two flat caches.
 * InitializeHeightMapAndStaticMapAndActiveMovables fills those caches from the GROUND children and
 * the SpecialCase, Breakable and WaterCase components, and it must run before GetCaseHeight,
 * GetCaseType or FreeCase are used. At runtime each MOVE event re-checks the player's z against
 * the section's window and switches the section and its enemies off or on. Editor-side helpers
 * build GROUND from a GroundLayout and then group flat ground blocks into squares.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class MapSection : Snappable
{
	/// <summary>
	/// Layout the editor tools read: each row becomes one grid x column, and each cell in a row
	/// becomes one z step along the section.
	/// </summary>
	public GroundLayout m_GroundLayoutToBuild;

	/// <summary>
	/// Indexed [row, cell] and holds only the G-cell objects spawned by
	/// BuildGroundFromGroundLayout; other entries stay null. Being private and unserialized, it is
	/// filled only in the session where the build ran, and OptimizeGroundBlocks relies on that.
	/// </summary>
	private GameObject[,] m_GroundLayoutDone;

	public SectionType			m_SectionType;
	public MapThemes			m_SectionTheme;

	/// <summary>
	/// Matched exactly against the previous section's RiverCountOnEnd when MapSectionCollection
	/// picks the next section.
	/// </summary>
	public int RiverCountOnStart;
	public int RiverCountOnEnd;

	/// <summary>
	/// Depth of the grid in cases. It sizes both caches, and BuildGroundFromGroundLayout overwrites
	/// it with the first row's length.
	/// </summary>
	public int SectionLength = 10;

	public bool SectionIsFlatByDefault = true;

	public List<Interactable> ActiveMovingObjects = new List<Interactable>();
    public List<SpecialCase> SpecialCases = new List<SpecialCase>();
    public List<Breakable> BreakableCases = new List<Breakable>();
    /// <summary>
    /// One CaseType per case, laid out like m_HeightMap through GetCacheIndexFromCasePosition.
    /// </summary>
    public CaseType[] m_CachedStaticObstacle;

    public Transform GROUND;

    /// <summary>
    /// World y of the block in each case, with 999 left where no block was found; see
    /// CacheHeightMap.
    /// </summary>
    public float[] m_HeightMap;

    /// <summary>
    /// Grid width shared by all sections. With the default 9, integer division gives AmplitudeX/2 =
    /// 4, so valid x runs from -4 to 4 with 0 in the middle.
    /// </summary>
    public static int AmplitudeX = 9;


    

    /// <summary>
    /// World z of the section's first case, taken from the transform when the caches are built.
    /// CheckIfImportantOrDestroyed and CacheStaticMap measure against it.
    /// </summary>
    private int m_GlobalMapZOffset;

    public int GlobalMapOffset { get { return m_GlobalMapZOffset; } set { m_GlobalMapZOffset = value; } }




    private GameObject m_SelfGameObject;

    /// <summary>
    /// Height added to the next group moved by ApplyGroundOptimization; reset to 5 at each
    /// OptimizeGroundBlocks pass.
    /// </summary>
    private float DEBUG_Y = 5f;

    #region dynamic configuration tools

    /// <summary>
    /// Overwrites every cell of one layout row with the same GroundType; an index outside rows
    /// throws.
    /// </summary>
    public void fillRow( int index, GroundType t  )
	{
		for( int i = 0; i < m_GroundLayoutToBuild.rows[index].cells.Length; i++)
		{
			m_GroundLayoutToBuild.rows[index].cells[i] = t;
		}
	}

    #endregion








    #region MAIN MAP TOOLS : Size manager and Static Map cache

    void Start()
    {
        // Cached here, so CheckIfImportantOrDestroyed needs Start to have run first.
        m_SelfGameObject = this.gameObject;
        EventManager.Instance.Listen(EventType.MOVE, ForceCheckPlayerPosition);
    }


    /// <summary>
    /// The event payload is ignored; any MOVE event just triggers a re-check.
    /// </summary>
    public void ForceCheckPlayerPosition(TrackingEvent t)
    {
        CheckIfImportantOrDestroyed();
    }

    /// <summary>
    /// Keeps the section active only while the player's cached z lies within
    /// MAXIMUM_DEPTH_OF_FIELD_CASES of it. With an offset of 20, a SectionLength of 10 and a depth
    /// D, a z below 20-D or above 30+D hides the section, and a z in between shows it. Each branch
    /// acts only when activeSelf actually changes, so repeated MOVE events don't pause or resume
    /// enemies twice.
    /// </summary>
    public void CheckIfImportantOrDestroyed()
    {
        if (PlayerControl.CachedGridCase.z < (m_GlobalMapZOffset - MapManager.MAXIMUM_DEPTH_OF_FIELD_CASES))
        {
            if (m_SelfGameObject.activeSelf == true)
            {
                m_SelfGameObject.SetActive(false);

                // Only Interactables that also carry an Enemy component have a path to pause;
                // others are left as they are.
                foreach (Interactable s in ActiveMovingObjects)
                {
                    if (s.GetComponent<Enemy>() != null)
                    {
                        s.GetComponent<Enemy>().PausePath();
                    }
                }
            }
        }
        else if (PlayerControl.CachedGridCase.z > (m_GlobalMapZOffset + SectionLength + MapManager.MAXIMUM_DEPTH_OF_FIELD_CASES))
        {
            if (m_SelfGameObject.activeSelf == true)
            {
                m_SelfGameObject.SetActive(false);

                foreach (Interactable s in ActiveMovingObjects)
                {
                    if (s.GetComponent<Enemy>() != null)
                    {
                        s.GetComponent<Enemy>().PausePath();
                    }
                }

                // Only in the far-side branch are pickables destroyed rather than just hidden, so
                // they are gone if the section is shown again.
                if (this.transform.Find("PICKABLES") != null)
                {
                    foreach (Transform child in this.transform.Find("PICKABLES"))
                    {
                        GameObject.Destroy(child.gameObject);
                    }
                }
            }
        }
        else
        {
            if (m_SelfGameObject.activeSelf == false)
            {
                m_SelfGameObject.SetActive(true);

                foreach (Interactable s in ActiveMovingObjects)
                {
                    if (s.GetComponent<Enemy>() != null)
                    {
                        s.GetComponent<Enemy>().ResumePath();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Rebuilds every cache from the current children. The order matters: CacheStaticMap reads
    /// SpecialCases, BreakableCases and the offset set just below.
    /// </summary>
    public void InitializeHeightMapAndStaticMapAndActiveMovables()
    {
        Debug.Log(this.name + " : Initializing height map and static obstacles");

        // Falls back to a child named GROUND when the reference is unset. With neither, nothing is
        // cached and the caches stay null.
        if( GROUND == null )
        {
            GROUND = this.transform.Find("GROUND");
        }

        if( GROUND == null )
        {
            Debug.LogError(this.name + "You must fill the GROUND public reference. Aborting.");
            return;
        }

        // The cast truncates toward zero, so the section's transform z is expected to sit on a
        // whole number.
        m_GlobalMapZOffset = (int)this.transform.position.z;

        CacheHeightMap();
		SpecialCases = new List<SpecialCase>(transform.GetComponentsInChildren<SpecialCase>());
        BreakableCases = new List<Breakable>(transform.GetComponentsInChildren<Breakable>());
        CacheStaticMap();

		// Gathered after the caches; CheckIfImportantOrDestroyed walks this list to pause and
		// resume enemies.
		ActiveMovingObjects = new List<Interactable>(transform.GetComponentsInChildren<Interactable>());

    }

	public float GetCaseHeight( Vector3 t )
	{
		// Casting each component truncates toward zero, so 2.7 becomes 2 and -0.5 becomes 0; pass
		// whole grid coordinates.
		return GetCaseHeight((int)t.x, (int)t.y, (int)t.z);
	}

    /// <summary>
    /// Expects section-local z, with 0 for the first row. Outside the grid it returns 999 as a
    /// wall-like height. Inside, it adds CaseScale.y to the stored block y, so a ground block built
    /// at y -CaseScale.y reads as 0, the level TryOptimizeSquare treats as flat ground.
    /// </summary>
    public float GetCaseHeight(int x, int y, int z)
    {
        if (x < -AmplitudeX/2 || x > AmplitudeX/2)
        {
            return 999;
        }
        if ( z < 0 || z >= SectionLength)
        {
            return 999;
        }

        return (m_HeightMap[GetCacheIndexFromCasePosition(x, y, z)] + GridElement.CaseScale.y);
    }



	public CaseType GetCaseType( Vector3 t )
	{
		return GetCaseType((int)t.x, (int)t.y, (int)t.z);
	}

    /// <summary>
    /// Any case outside the grid reads as OBSTACLE, so the section edges block like walls.
    /// </summary>
    public CaseType GetCaseType(int x, int y, int z)
    {
        if (x < -AmplitudeX/2 || x > AmplitudeX/2)
        {
            return CaseType.OBSTACLE;
        }
        if ( z < 0 || z >= SectionLength)
        {
            return CaseType.OBSTACLE;
        }
        return m_CachedStaticObstacle[GetCacheIndexFromCasePosition(x, y, z)];
    }

	public int GetCacheIndexFromCasePosition( Vector3 t )
	{
		return GetCacheIndexFromCasePosition((int)t.x, (int)t.y, (int)t.z);
	}
    
    /// <summary>
    /// y is ignored because the caches are a single layer. With AmplitudeX 9, x -4 and z 0 give 0;
    /// x 4 and z 2 give 4 + 4 + 18 = 26; the last case of a 10-deep section is 89.
    /// </summary>
    public int GetCacheIndexFromCasePosition(int x, int y, int z)
    {
        return (x + AmplitudeX / 2 + z * AmplitudeX);
    }

    /// <summary>
    /// Resets every case to FREE, then stamps SpecialCase and Breakable cases on top. Both read
    /// world-grid z and subtract GlobalMapOffset / CaseScale.z to get section-local z, so the
    /// offset must already be set.
    /// </summary>
    public void CacheStaticMap()
    {
        m_CachedStaticObstacle = new CaseType[AmplitudeX * SectionLength];

        for (int i = 0; i < (AmplitudeX * SectionLength); i++)
        {
            m_CachedStaticObstacle[i] = CaseType.FREE;
        }

		foreach( SpecialCase c in SpecialCases )
		{
			foreach( Vector3 occupiedCase in c.OccupiedCases)
			{
				Vector3 gridCoordinates = new Vector3 (occupiedCase.x, occupiedCase.y, occupiedCase.z - GlobalMapOffset / GridElement.CaseScale.z);


				// Cells before the section's start or at or past SectionLength are skipped.
				if (gridCoordinates.x < -AmplitudeX / 2 || gridCoordinates.x > AmplitudeX / 2 || gridCoordinates.z < 0 || gridCoordinates.z >= this.SectionLength)
				{
					continue;
				}
				

				int cacheIndex = GetCacheIndexFromCasePosition(gridCoordinates);

				
				// The first claim on a case wins, except that FREE and WATER may be replaced; a
				// second non-WATER claim only logs and keeps the old type.
				if( m_CachedStaticObstacle[cacheIndex] == CaseType.FREE )
				{
					m_CachedStaticObstacle[cacheIndex] = c.CaseType;
				}
				else if(m_CachedStaticObstacle[cacheIndex] == CaseType.WATER)
				{
					Debug.LogWarning("Overwriting WATER Case with " + c.CaseType.ToString() );
					m_CachedStaticObstacle[cacheIndex] = c.CaseType;
				}
				else
				{
					Debug.LogWarning("Warning : trying to overwrite casetype : " + m_CachedStaticObstacle[cacheIndex].ToString() + " with " + c.CaseType.ToString() + " pos " + occupiedCase.ToString() + " index is " + cacheIndex + " with " + AmplitudeX * SectionLength + " cases" );
				}
			}
		}

		foreach (Breakable breakable in BreakableCases)
		{


			// Breakables are stamped last and unconditionally, so they override whatever a
			// SpecialCase put there.
			Vector3 gridCoordinates = breakable.CurrentGridCase;
			gridCoordinates.z -= GlobalMapOffset / GridElement.CaseScale.z;

			if (gridCoordinates.x < -AmplitudeX / 2 || gridCoordinates.x > AmplitudeX / 2 || gridCoordinates.z < 0 || gridCoordinates.z >= this.SectionLength)
			{
				continue;
			}

			int cacheIndex = GetCacheIndexFromCasePosition(gridCoordinates);

			m_CachedStaticObstacle[cacheIndex] = CaseType.BREAKABLE;

		}

        

    }

	/// <summary>
	/// Turns a BREAKABLE case back to FREE and leaves every other type alone. It indexes the cache
	/// directly, so it expects x in -AmplitudeX/2..AmplitudeX/2 and z in 0..SectionLength-1.
	/// </summary>
	public void FreeCase( int x, int y, int z )
	{
        int cacheIndex = GetCacheIndexFromCasePosition(x, y, z);
		
		if (m_CachedStaticObstacle[cacheIndex] == CaseType.BREAKABLE )
		{
            m_CachedStaticObstacle[cacheIndex] = CaseType.FREE;
		}
	}

    /// <summary>
    /// Builds the height map in three passes: GROUND children record their world y,
    /// SpecialHeightBlocks add AdditionalHeight, and WaterCases subtract 1. A water case therefore
    /// sits one unit below a plain block at the same level, and cases nobody claims stay at 999.
    /// </summary>
    public void CacheHeightMap()
    {
        float NONE = 999.0f;

        m_HeightMap = new float[AmplitudeX * this.SectionLength];
        for (int i = 0; i < AmplitudeX * this.SectionLength; i++)
        {
            m_HeightMap[i] = NONE;
        }

        // Every GROUND child is flagged static, including the ones skipped just below.
        GROUND.gameObject.isStatic = true;

        foreach (Transform t in GROUND)
        {
            t.gameObject.isStatic = true;

            // Inactive blocks and Cascade or UndegroundCliff pieces never claim a case, so they
            // can share a cell with a real block without hitting the overlap error below.
            if (!t.gameObject.activeSelf || t.GetComponent<Cascade>() != null || t.GetComponent<UndegroundCliff>() != null)
            {
                continue;
            }


            Vector3 gridCoordinates = GetGridCaseFromRealWorldPositionInSection(t.position);

            if (gridCoordinates.x < -AmplitudeX/2 || gridCoordinates.x > AmplitudeX/2 || gridCoordinates.z >= this.SectionLength)
            {
                continue;
            }

            int cacheIndex = GetCacheIndexFromCasePosition(gridCoordinates);

            // Only the first block found in a case counts; a second one is reported and ignored.
            if (m_HeightMap[cacheIndex] == NONE)
            {
				m_HeightMap[cacheIndex] = t.position.y;
            }
            else
            {
                Debug.LogError(this.name + " ERROR : Two objects are overlapping on the heightmap. Grid Case : " + gridCoordinates + " with index : " + cacheIndex + " has height : " + m_HeightMap[cacheIndex] + " Check GO : " + t.name + " at position " + t.transform.localPosition);
            }
        }

        SpecialHeightBlock[] blocks = this.GetComponentsInChildren<SpecialHeightBlock>();
        foreach (SpecialHeightBlock s in blocks)
        {
            Vector3 gridCoordinates = GetGridCaseFromRealWorldPositionInSection(s.transform.position);

            if (gridCoordinates.x < -AmplitudeX/2 || gridCoordinates.x > AmplitudeX/2 || gridCoordinates.z >= this.SectionLength)
            {
                continue;
            }

            int cacheIndex = GetCacheIndexFromCasePosition(gridCoordinates);

            // Adds onto the case's stored value, which is still 999 if no GROUND block claimed it.
            m_HeightMap[cacheIndex] += s.AdditionalHeight;

        }
        WaterCase[] waters = this.GetComponentsInChildren<WaterCase>();
        foreach (WaterCase w in waters)
        {
            Vector3 gridCoordinates = GetGridCaseFromRealWorldPositionInSection(w.transform.position);

            if (gridCoordinates.x < -AmplitudeX/2 || gridCoordinates.x > AmplitudeX/2 || gridCoordinates.z >= this.SectionLength)
            {
                continue;
            }

            int cacheIndex = GetCacheIndexFromCasePosition(gridCoordinates);

            // Lowers the case by one unit.
            m_HeightMap[cacheIndex]--;

        }
    }

    /// <summary>
    /// Rounds the world position and the section origin to grid units separately, then subtracts,
    /// giving coordinates relative to the section's origin.
    /// </summary>
    public Vector3 GetGridCaseFromRealWorldPositionInSection(Vector3 realWorldPosition)
    {
        return (new Vector3(Mathf.RoundToInt(realWorldPosition.x * GridElement.CaseScaleInv.x) - Mathf.RoundToInt(this.transform.position.x * GridElement.CaseScaleInv.x),
                            Mathf.RoundToInt(realWorldPosition.y * GridElement.CaseScaleInv.y) - Mathf.RoundToInt(this.transform.position.y * GridElement.CaseScaleInv.y),
                            (Mathf.RoundToInt(realWorldPosition.z * GridElement.CaseScaleInv.z) - Mathf.RoundToInt(this.transform.position.z * GridElement.CaseScaleInv.z))));
    }

    #endregion


    #region FUN ZONE

    /// <summary>
    /// Picks roughly one GROUND child in five, since Range(0,100) &lt; 20 covers 20 of 100 values.
    /// For each one it drops an orb 100 units above the block and tweens it down to 9 above the
    /// block over 1 to 2 seconds.
    /// </summary>
    public void MakeItRain()
    {
        SoundManager.Instance.Play(SoundManager.Instance.OrbRainSound);
        foreach (Transform t in GROUND)
        {
            if (UnityEngine.Random.Range(0, 100) < 20)
            {
                GameObject orb = (GameObject)Instantiate(Resources.Load("PICKABLES/Orb Score"), t.position + new Vector3(0, 100, 0), Quaternion.identity);
                LeanTween.moveY(orb, t.position.y+9, UnityEngine.Random.Range(1.0f, 2.0f));
            }
        }
    }

 

    #endregion


    #region WORLD EDITOR TOOLS 

    /// <summary>
    /// Replaces GROUND with a new empty child, spawns blocks from m_GroundLayoutToBuild, then
    /// rebuilds the caches. Row i lands at grid x -rows/2 + i, so 9 rows give x -4 to 4, and cell j
    /// lands at the section start plus j cases. Blocks sit at y -CaseScale.y, so GetCaseHeight
    /// reads them as 0.
    /// </summary>
    public void BuildGroundFromGroundLayout()
	{
		SectionIsFlatByDefault = false;

        // Destroyed immediately rather than at frame end, so the old blocks are gone before the
        // new GROUND is filled and scanned.
        DestroyImmediate(GROUND.gameObject);

        GameObject emptyGround = new GameObject();
        // The position is set before parenting, so the new GROUND sits at the world origin
        // whatever the section's position, and blocks are placed in world coordinates.
        emptyGround.transform.position = Vector3.zero;
        emptyGround.transform.parent = this.transform;
        emptyGround.name = "GROUND";

        GROUND = emptyGround.transform;

        int xMax = m_GroundLayoutToBuild.rows.Length;
        // SectionLength follows the first row only; the loop below widens zMax just for the array
        // size.
        int zMax = m_GroundLayoutToBuild.rows[0].cells.Length;

        SectionLength = zMax;

        foreach (GroundLayout.rowData row in m_GroundLayoutToBuild.rows)
        {
            zMax = Mathf.Max(zMax, row.cells.Length);
        }
        m_GroundLayoutDone = new GameObject[xMax, zMax];

        for ( int i = 0; i < xMax; i++)
        {
			// Rows may differ in length; m_GroundLayoutDone is sized from the longest.
			zMax = m_GroundLayoutToBuild.rows [i].cells.Length;
            for (int j = 0; j < zMax; j++)
            {
                GroundType cell = m_GroundLayoutToBuild.rows[i].cells[j];
				Vector3 block_Corner = new Vector3((-xMax / 2 + i) * GridElement.CaseScale.x, -GridElement.CaseScale.y, this.transform.position.z + j * GridElement.CaseScale.z);

                GameObject go;
                switch (cell)
                {
                    case GroundType.G:
					
						// Even and odd z steps alternate between the theme block and its " Dark"
						// variant, giving stripes across the section.
						if( j % 2 == 0)
						{
							go = (GameObject)GameObject.Instantiate(Resources.Load(GetGroundBlockNameFromTheme(m_SectionTheme)), block_Corner, Quaternion.identity);
						}
						else
						{
							go = (GameObject)GameObject.Instantiate(Resources.Load(GetGroundBlockNameFromTheme(m_SectionTheme) + " Dark"), block_Corner, Quaternion.identity);
						}

                        go.transform.parent = GROUND;

						// The last row also gets an underground piece at the same corner.
						if( i == xMax - 1 )
						{
							go = (GameObject)GameObject.Instantiate(Resources.Load(GetUndergroundGroundBlockNameFromTheme(m_SectionTheme)), block_Corner, Quaternion.identity);
							go.transform.parent = GROUND;
						}

                        m_GroundLayoutDone[i, j] = go;
                        break;

                    // X cells stay empty, so their case keeps the 999 height.
                    case GroundType.X:
                        break;

                    case GroundType.W:
                        go = (GameObject)GameObject.Instantiate(Resources.Load("GROUND BLOCKS/Water Block Simple 1x1x1"), block_Corner, Quaternion.identity);
                        go.transform.parent = GROUND;
                        break;

                    case GroundType.H:
                        go = (GameObject)GameObject.Instantiate(Resources.Load("GROUND BLOCKS/Ground Block 1x3x1"), block_Corner, Quaternion.identity);
                        go.transform.parent = GROUND;
                        break;

                    // CB and CE each stack a cascade piece on a water block in the same case.
                    case GroundType.CB:
                        go = (GameObject)GameObject.Instantiate(Resources.Load("GROUND BLOCKS/Water Block Simple 1x1x1"), block_Corner, Quaternion.identity);
                        go.transform.parent = GROUND;
                        go = (GameObject)GameObject.Instantiate(Resources.Load("GROUND BLOCKS/Cascade Block Begin"), block_Corner, Quaternion.identity);
                        go.transform.parent = GROUND;
                        break;

                    case GroundType.CE:
                        go = (GameObject)GameObject.Instantiate(Resources.Load("GROUND BLOCKS/Water Block Simple 1x1x1"), block_Corner, Quaternion.identity);
                        go.transform.parent = GROUND;
                        go = (GameObject)GameObject.Instantiate(Resources.Load("GROUND BLOCKS/Cascade Block End"), block_Corner, Quaternion.identity);
                        go.transform.parent = GROUND;
                        break;

                    default:
                        break;
                }
            }
        }

        // Rebuilds the caches from the new blocks; this also resets GlobalMapOffset and
        // SpecialCases.
        InitializeHeightMapAndStaticMapAndActiveMovables();
    }

	/// <summary>
	/// Unknown themes log an error and fall back to the NORMAL block.
	/// </summary>
	public static string GetGroundBlockNameFromTheme( MapThemes t )
	{
		switch (t) {
		case MapThemes.NORMAL:
			return "GROUND BLOCKS/Ground Block Simple 1x1x1";
		case MapThemes.NIGHT:
			return "GROUND BLOCKS/Ground Block Night 1x1x1";
		case MapThemes.SNOW:
			return "GROUND BLOCKS/Ground Block Snow 1x1x1";
		case MapThemes.MYSTIC:
			return "GROUND BLOCKS/Ground Block Volcanic 1x1x1";
		default:
			Debug.LogError ("Could not find corresponding block for theme : " + t.ToString ());
			return "GROUND BLOCKS/Ground Block Simple 1x1x1";
		}
			
	}

	/// <summary>
	/// Random.Range with ints excludes the max, so every call picks one of six variants, 1 to 6;
	/// NIGHT and SNOW append a suffix.
	/// </summary>
	public static string GetUndergroundGroundBlockNameFromTheme( MapThemes t )
	{
		switch (t) {
		case MapThemes.NORMAL:
			return "UNDEGROUND/Undeground 1x1 " + UnityEngine.Random.Range(1,7);
		case MapThemes.NIGHT:
			return "UNDEGROUND/Undeground 1x1 " + UnityEngine.Random.Range(1,7) + " Dark";
		case MapThemes.SNOW:
			return "UNDEGROUND/Undeground 1x1 " + UnityEngine.Random.Range(1,7) + " Snow";
		case MapThemes.MYSTIC:
			return "UNDEGROUND/Undeground 1x1 " + UnityEngine.Random.Range(1,7);
		default:
			Debug.LogError ("Could not find corresponding block for theme : " + t.ToString ());
			return "UNDEGROUND/Undeground 1x1 " + UnityEngine.Random.Range(1,7);
		}

	}


    public void ApplyCosmeticOverhaul()
    {
        PlaceCascades();
    }

    protected void PlaceCascades()
    {
    }

    /// <summary>
    /// Requires BuildGroundFromGroundLayout in the same session and a filled height map. Every
    /// GROUND child starts available, and each grid cell is tried in turn as the corner of a
    /// square. Cells already grouped are no longer available to later squares.
    /// </summary>
    public void OptimizeGroundBlocks()
    {
        int zMax = m_GroundLayoutToBuild.rows.Length;
        int xMax = m_GroundLayoutToBuild.rows[0].cells.Length;
        List<GameObject> availables = new List<GameObject>();
        List<GameObject> toBeOptimized = new List<GameObject>();

        foreach (Transform t in GROUND)
        {
			availables.Add (t.gameObject);
        }

		Debug.Log ("Begin Optimization with availables : " + availables.Count + ", " + zMax + " rows and " + xMax + " cells");

        DEBUG_Y = 5;
        for (int z = 0; z < zMax; z++ )
        {
            for (int x = 0; x < xMax; x++)
            {
                // The row index goes into TryOptimizeSquare's x and the cell index into its z,
                // matching how rows map to grid x.
                TryOptimizeSquare(0, z, x, availables, toBeOptimized);
            }
        }
    }

    /// <summary>
    /// Grows a square from anchor (x, z) one ring at a time. At side n+1 it checks the new column
    /// (x+i, z+n+1), the new row (x+n+1, z+i) and the corner; each must be a G cell at height 0 and
    /// still available. If all pass, the ring is claimed and it recurses. Otherwise the anchor is
    /// added and the group is applied: from size 0, one passing ring of 3 then a failing ring gives
    /// n = 2 with 4 objects.
    /// </summary>
    private void TryOptimizeSquare( int currentSquareSize, int x, int z, List<GameObject> availbleToOptimize, List<GameObject> toBeOptimized)
    {
		Debug.LogWarning ("Remaining available : " +availbleToOptimize.Count);
        int newSquareSize = currentSquareSize + 1;
        int zMax = m_GroundLayoutToBuild.rows.Length;
        int xMax = m_GroundLayoutToBuild.rows[0].cells.Length;

        List<GameObject> currentsquareOfOptimisation = new List<GameObject>();

        // The next ring must fit inside the layout; zMax here counts rows and xMax counts cells.
        if ((x + newSquareSize < zMax) && (z + newSquareSize < xMax))
        {
            // x - AmplitudeX/2 turns the row index into grid x, as BuildGroundFromGroundLayout
            // placed it.
            if (GetCaseHeight(x - AmplitudeX/2, 0, z) == 0 && m_GroundLayoutToBuild.rows[x].cells[z] == GroundType.G)
            {
				Debug.Log ("Trying from x: " + x + " z: " + z + " \nXmax : " + zMax + " Zmax : " + xMax);


                bool isStillOptimizable = true ;
                
                for (int i = 0; i < newSquareSize; i++)
                {
                    if(GetCaseHeight(x+i - AmplitudeX/2,0,z + newSquareSize) != 0 || m_GroundLayoutToBuild.rows[x + i].cells[z + newSquareSize] != GroundType.G || !availbleToOptimize.Contains(m_GroundLayoutDone[x+i,z+newSquareSize]))
                    {
						Debug.LogError ("1");
                        isStillOptimizable = false;
                    }
                    else
                    {
                        currentsquareOfOptimisation.Add(m_GroundLayoutDone[x + i, z + newSquareSize]);
                    }

                    if (GetCaseHeight(x + newSquareSize - AmplitudeX/2, 0, z + i) != 0 || m_GroundLayoutToBuild.rows[x + newSquareSize].cells[z + i] != GroundType.G || !availbleToOptimize.Contains(m_GroundLayoutDone[x+ newSquareSize, z+i]))
                    {
						Debug.LogError ("2");
                        isStillOptimizable = false;
                    }
                    else
                    {
                        currentsquareOfOptimisation.Add(m_GroundLayoutDone[x + newSquareSize, z + i]);
                    }
                }
                if(GetCaseHeight(x+newSquareSize - AmplitudeX/2,0,z + newSquareSize) != 0 || m_GroundLayoutToBuild.rows[x + newSquareSize].cells[z + newSquareSize] != GroundType.G || !availbleToOptimize.Contains(m_GroundLayoutDone[x+newSquareSize,z+newSquareSize]))
                {
					Debug.LogError ("3");
                    isStillOptimizable = false;
                }
				else
				{
					currentsquareOfOptimisation.Add(m_GroundLayoutDone[x+newSquareSize,z+newSquareSize]);
				}

                if(isStillOptimizable)
                {
					Debug.Log ("Going further");
                    // Go further
                    toBeOptimized.AddRange(currentsquareOfOptimisation);
                    foreach(GameObject obs in currentsquareOfOptimisation)
                    {
                        availbleToOptimize.Remove(obs);
                    }
                    TryOptimizeSquare(newSquareSize, x, z, availbleToOptimize, toBeOptimized);
                }
                else
                {
                    // newSquareSize is at least 1, so a failed first ring still applies a 1x1
                    // group holding just the anchor.
                    if(newSquareSize > 0)
                    {					
                        toBeOptimized.Add(m_GroundLayoutDone[x, z]);
                        availbleToOptimize.Remove(m_GroundLayoutDone[x, z]);
                        ApplyGroundOptimization(newSquareSize, x, z, toBeOptimized);
                    }
                    else
                    {
						Debug.Log ("No optimization from this starting point.");
                    }
                }


            }
            else
            {
				Debug.Log ("Case is not optimizable  x: " + x + " z: " + z + " \nheight : " + GetCaseHeight (x, 0, z) + " type : " + m_GroundLayoutToBuild.rows [x].cells [z]);
            }
        }
        else
        {
			Debug.Log ("Can't optimize more x: " + x + " z: " + z + " \nXmax : " + zMax + " Zmax : " + xMax);
        }
    }

   

    /// <summary>
    /// Moves each object of the group up by DEBUG_Y, then raises DEBUG_Y by 5, so successive groups
    /// float at 5, 10, 15 and so on and can be told apart.
    /// </summary>
    private void ApplyGroundOptimization( int n, int x, int z, List<GameObject> toBeOptimized)
    {
        Debug.LogError("OPTIMIZATION SIZE " + n + " at x " + x + " z " + z + " with " + toBeOptimized.Count + " gameobjects");


        foreach (GameObject go in toBeOptimized)
        {
            go.transform.position += new Vector3(0, DEBUG_Y, 0);
        }
        // The list is shared by every group of OptimizeGroundBlocks, so it is emptied once moved.
        toBeOptimized.Clear();
        DEBUG_Y += 5;
    }

    #endregion

}
