/*
 * Marks a road piece with the RoadState it currently has.
 */
using UnityEngine;

public class RoadReplacer : MonoBehaviour
{
    public RoadState currentRoadState;
}
