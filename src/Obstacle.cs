/// <summary>
/// Special case whose CaseType is always OBSTACLE.
/// </summary>
public class Obstacle : SpecialCase {

    public override CaseType CaseType
    {
        get
        {
            return CaseType.OBSTACLE;
        }
    }
}
