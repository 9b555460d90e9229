/*
 * Base trap that listens for player movement. While it is active, it calls ApplyTrapEffect when
 * the player's cached grid cell matches its own in x and z, whatever the height. Subclasses supply
 * the effect.
 */
using UnityEngine;

public class Trap : Snappable {
    public bool DEBUG_ShowLog = false;
    public bool m_TrapActive = true;
    public bool Breakable;
    /// <summary>
    /// Subclasses pass this to MovementTimer.Init as the effect's length.
    /// </summary>
    public int ScoreDuration = 5;

    protected GameObject m_SelfGameObject;

    protected MapManager m_MapManager;

    private void Awake() {

        m_SelfGameObject = gameObject;
    }

    // Use this for initialization
    void Start () {
        m_MapManager = MapManager.Instance;

        // Subscribes in Start; OnDestroy unsubscribes.
        PlayerControl.OnPlayerMovement += TryDetectPlayer;
        if (m_MapManager == null) {
            Debug.LogError("well fuck");
        }
    }

    private void OnDestroy() {
        PlayerControl.OnPlayerMovement -= TryDetectPlayer;
    }

    public virtual void TryDetectPlayer() {
        Vector3 playerGridCase = PlayerControl.CachedGridCase;
        Vector3 trapGridCase = this.CurrentGridCase;

        if (DEBUG_ShowLog) {
            Debug.Log(name + " Player has moved. Trying to detect on " + this.CurrentGridCase.ToString() + " and player is " + PlayerControl.Instance.CurrentGridCase.ToString());
        }
        // The x values are compared after truncating both; for z the player's truncated value is
        // compared with the trap's raw float.
        if ((int)playerGridCase.x == (int)trapGridCase.x &&
            (int)playerGridCase.z == trapGridCase.z &&
            m_TrapActive) {

            ApplyTrapEffect();
        }
    }

    public virtual void ApplyTrapEffect() {
        Debug.LogError("You must override this!");
    }
}
