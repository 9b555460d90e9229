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
}
