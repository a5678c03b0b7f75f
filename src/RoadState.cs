/// <summary>
/// Six road states, whose order fixes each state's index in ExampleScene's roadUnits.
/// </summary>
public enum RoadState
{
    Bush,
    BadAsphalt,
    Ground,
    Stones,
    Pile,
    FreshAsphalt
}
