/// <summary>
/// Precious item to pick up; a stolen one adds its ScoreAddedOnPickup and MoneyAddedOnPickup to
/// the session.
/// </summary>
public class Pickable_Item : Pickable {
}
