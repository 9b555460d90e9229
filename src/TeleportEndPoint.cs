using UnityEngine;

/// <summary>
/// Registers itself as the static end point for its difficulty; for the same difficulty the last
/// one to wake wins.
/// </summary>
public class TeleportEndPoint : Snappable {

    //Data fields
    public static TeleportEndPoint InstanceMEDIUM;
    public static TeleportEndPoint InstanceHARD;

    public SectionType DifficultyEndPoint;

    void Awake() {
        if (DifficultyEndPoint == SectionType.MEDIUM) {
            InstanceMEDIUM = this;
        } else if (DifficultyEndPoint == SectionType.HARD) {
           InstanceHARD = this;
        }
    }

    /// <summary>
    /// The player reaching the start of a difficulty records it: it shows the teleport entrance
    /// and unlocks the HARD teleport.
    /// </summary>
    void OnTriggerEnter(Collider other) {
        if (other.CompareTag("Player")) {
            PlayerPrefs.SetInt(DifficultyEndPoint == SectionType.MEDIUM ? "Reached_Medium" : "Reached_Hard", 1);
        }
    }
}
