/*
 * Ability that puts the player into an aiming mode. Triggering it shows a grid of aim cases,
 * checks each case against the player's height, and turns on slow motion. While that grid is
 * active, a left-button release that is not on a selected UI object is raycast into the scene. The
 * hit collider's grid cell is then passed to ValidateTargetAbility, which subclasses override.
 * Triggering again or cancelling leaves aiming mode.
 */
using System.Collections.Generic;
using UnityEngine;

public class TargetAbility : SpecialAbility {
    protected bool AimingInProgress;
    public Vector2 AimingCursorOffset;
    public Vector2 Amplitude;

    /// <summary>
    /// Child named "AVAILABLE CASES", found in Awake; Update reads clicks only while it is active.
    /// </summary>
    private GameObject m_AimCases;

    [Header("4x 1/2n(n+1)")]
    public List<AimCase> AimCases = new List<AimCase>();
    public bool HideBodyDuringAiming = true;
    public float MaxHeightDifference = 5;

    public override AbilityType AbilityType {
        get {
            return AbilityType.TARGET;
        }
    }
    public override bool Targeting {
        get {
            return AimingInProgress;
        }
    }

    public override void TriggerAbility() {
        if (HideBodyDuringAiming) {
            PlayerControl.Instance.HideBody();
        }
        gameObject.SetActive(true);
        EnableAimingMode();
    }

    public void EnableAimingMode() {
        // A second trigger while aiming toggles the mode off instead of restarting it.
        if (AimingInProgress) {
            // He is already in aiming mode; quit it
            DisableAimingMode();
        } else {
            m_AimCases.transform.localScale = Vector3.one;
            float playerHeight = MapManager.Instance.GetCaseHeight(PlayerControl.CachedGridCase);
            foreach (AimCase aimCase in AimCases) {
                aimCase.CheckIfCaseCompatible(playerHeight, MaxHeightDifference);
            }

            AimingInProgress = true;

            TimeManager.Instance.EnableSlowMo();
            m_AimCases.SetActive(true);
            // The scale is reset to zero here so that the tween grows the grid to full size over
            // 0.2 seconds.
            m_AimCases.transform.localScale = Vector3.zero;
            LeanTween.scale(m_AimCases, Vector3.one, 0.2f);
        }


    }

    public void DisableAimingMode() {

        AimingInProgress = false;

        TimeManager.Instance.DisableSlowMo();

        // The grid is deactivated only after the 0.2-second shrink tween completes.
        LeanTween.scale(m_AimCases, Vector3.zero, 0.2f).setOnComplete(delegate (object x) {
            m_AimCases.SetActive(false);
        });

        if (HideBodyDuringAiming) {
            PlayerControl.Instance.ShowBody();
        }

        // We finished targeting
        gameObject.SetActive(false);
    }

    public override void CancelAbility() {
        DisableAimingMode ();
    }

	public virtual void ValidateTargetAbility(int x, int y, int z) {
		Debug.LogError ("You Must override this");
	}

    private void Awake() {
        m_AimCases = transform.Find("AVAILABLE CASES").gameObject;
    }

    // Update is called once per frame
    private void Update () {
        if (m_AimCases.activeSelf) {
            if (Input.GetMouseButtonUp(0)) {
                // A release over a selected UI object is ignored so that button presses do not
                // pick a target.
                if (UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject != null) {
                    return;
                }

                RaycastHit hit;
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

                // The ray reaches 500 units; on a miss the collider stays null, so the check below
                // skips it.
                Physics.Raycast(ray, out hit, 500);

                if (hit.collider != null) {
                    Debug.Log("Touched : " + hit.collider.name);
                    
                    // The collider's own position is converted, not the hit point, and each
                    // coordinate is truncated to int.
                    Vector3 gridCase = GridElement.GetGridCaseFromRealWorldPosition(hit.collider.transform.position);
                    ValidateTargetAbility((int) gridCase.x, (int)gridCase.y, (int)gridCase.z);
                }
            }
        }
    }
}
