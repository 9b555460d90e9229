/// <summary>
/// Special case whose CaseType is always LOW_OBSTACLE.
/// </summary>
public class Obstacle_Low : SpecialCase {

    public override CaseType CaseType
    {
        get
        {
            return CaseType.LOW_OBSTACLE;
        }
    }
}
