/*
 * Replaces the current flight distance with the per-level table entry whenever the level changes.
 */
using UnityEngine;

public class FlightDistanceAbility : Ability 
{
    public float[] perLevelStats;
    public float currentDistance = .25f;

    public override void UpdateLevel()
    {
        currentDistance = perLevelStats[level];
    }
}
