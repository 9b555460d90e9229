/*
 * Keeps the pause menu's challenge displayers current. Once challenges are ready they get a silent
 * full update, then Update refreshes their text about once a second. A full update also saves all
 * challenges, and both update methods reset the same timer.
 */
using System.Collections.Generic;

using UnityEngine;

public class PanelPauseMenu : Panel {

    public static PanelPauseMenu Instance;
    public List<ChallengeDisplayer> ChallengeDisplayers = new List<ChallengeDisplayer>();

    private float lastCall = 0;

    private void Awake() {
        Instance = this;
    }

    private void Start() {
        EventManager.Instance.Listen(EventType.CHALLENGES_READY, FirstUpdate);
    }

    public void FirstUpdate(TrackingEvent t) {
        UpdateChallengeDisplayers(true);
    }

    /// <summary>
    /// A version without parameters, with progression not silent, usable where a single method
    /// without arguments is needed.
    /// </summary>
    public void UpdateChallengeDisplayers() {
        UpdateChallengeDisplayers(false);
    }

    public void UpdateChallengeDisplayers(bool inSilence) {
        foreach (ChallengeDisplayer displayer in ChallengeDisplayers) {
            displayer.DisplayInformations();
            displayer.DisplayProgression(inSilence);
        }
        // Resetting the timestamp here also pushes back the next per-second text refresh.
        lastCall = Time.time;
        ChallengesManager.Instance.SaveAllChallenges();
    }

    public void UpdateChallengeDisplayersInformation() {
        foreach (ChallengeDisplayer displayer in ChallengeDisplayers) {
            displayer.DisplayInformations();
        }
        lastCall = Time.time;
    }

    private void Update() {
        if (Time.time > lastCall + 1) { //refresh challenge informations once per second
            UpdateChallengeDisplayersInformation();
        }
    }
}
