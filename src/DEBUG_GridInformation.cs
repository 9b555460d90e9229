/*
 * A debug overlay that inspects one grid case. Each frame it either follows the player's current
 * case or, while Left Shift is held, lets the arrow keys move the inspected case one step on x or
 * z and L emit a sound there. It draws six red rays from the case's world position, then writes
 * the map section, cache index, case type and height into UI texts.
 */
using UnityEngine;
using UnityEngine.UI;

public class DEBUG_GridInformation : MonoBehaviour
{

    // Debug
    public bool DEBUG_ShowDebugInfo = false;
    public Vector3 GridPositionToDebug;

    public Text m_BlockName;
    public Text m_SectionName;

    public Text m_BlockGridPosition;
    public Text m_BlockType;
    public Text m_BlockHeight;

    public Vector3 BlockToInspect;

    // Sonore
    public SoundLoudness DEBUG_SoundLoudness = SoundLoudness.MEDIUM;



    private void Start()
    {
        // This runs once even when DEBUG_ShowDebugInfo is off, so the three unchecked text fields
        // must be assigned.
        DisplayBlockInformation();
    }

    [ExecuteInEditMode]
    private void Update()
    {
        // With debug display off, nothing is drawn and the texts are not refreshed after Start.
        if (!DEBUG_ShowDebugInfo)
            return;

        if (Input.GetKey(KeyCode.LeftShift))
        {
            if (Input.GetKeyDown(KeyCode.UpArrow))
            {
                GridPositionToDebug += new Vector3(0, 0, 1);

                DisplayBlockInformation();
            }

            if (Input.GetKeyDown(KeyCode.LeftArrow))
            {
                GridPositionToDebug += new Vector3(-1, 0, 0);

                DisplayBlockInformation();
            }

            if (Input.GetKeyDown(KeyCode.RightArrow))
            {
                GridPositionToDebug += new Vector3(1, 0, 0);

                DisplayBlockInformation();
            }

            if (Input.GetKeyDown(KeyCode.DownArrow))
            {
                GridPositionToDebug += new Vector3(0, 0, -1);

                DisplayBlockInformation();
            }

            if (Input.GetKeyDown(KeyCode.L))
            {
                Debug.Log("MAKING SOUND from " + GridPositionToDebug);
                GridSound.MakeSound(DEBUG_SoundLoudness, GridPositionToDebug);
            }
        }
        else
        {
            // Without Shift the inspected case snaps back to the player's case every frame, so a
            // manual offset lasts only while Shift stays held.
            GridPositionToDebug = PlayerControl.Instance.CurrentGridCase;
        }
        

        Debug.DrawRay(GridElement.GetRealWorldPositionFromGridCase(GridPositionToDebug), 500 * Vector3.up, Color.red);
        Debug.DrawRay(GridElement.GetRealWorldPositionFromGridCase(GridPositionToDebug), 500 * Vector3.down, Color.red);
        Debug.DrawRay(GridElement.GetRealWorldPositionFromGridCase(GridPositionToDebug), 500 * Vector3.left, Color.red);
        Debug.DrawRay(GridElement.GetRealWorldPositionFromGridCase(GridPositionToDebug), 500 * Vector3.right, Color.red);
        Debug.DrawRay(GridElement.GetRealWorldPositionFromGridCase(GridPositionToDebug), 500 * Vector3.forward, Color.red);
        Debug.DrawRay(GridElement.GetRealWorldPositionFromGridCase(GridPositionToDebug), 500 * Vector3.back, Color.red);

        // The texts are refreshed on every enabled frame, whether or not a key was pressed.
        DisplayBlockInformation();
    }

    public void DisplayBlockInformation()
    {
        // The section is chosen by the z coordinate alone. Only m_SectionName is null-checked; the
        // other three texts are written without a check.
        MapSection mapSection = MapManager.Instance.GetMapSectionForZ((int)GridPositionToDebug.z);


        if (m_SectionName != null)
        {
            m_SectionName.text = mapSection.name;
        }

        m_BlockGridPosition.text = GridPositionToDebug.ToString()
            + " (index: " + mapSection.GetCacheIndexFromCasePosition(GridPositionToDebug) + ")";
        m_BlockType.text = MapManager.Instance.GetCaseType(GridPositionToDebug).ToString();
        m_BlockHeight.text = MapManager.Instance.GetCaseHeight(GridPositionToDebug).ToString();
    }
}
