/*
 * Pairs the car used for one road state with a count of that state's units still left.
 */
using System;

[Serializable]
public class RoadUnit
{
    public RCCCarControllerV2 carForThisState;
    public int unitsOfThisStateLeft;
}
