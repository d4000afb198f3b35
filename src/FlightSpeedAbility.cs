/*
 * Replaces the current flight speed with the per-level table entry whenever the level changes.
 */
using UnityEngine;

public class FlightSpeedAbility : Ability 
{
    public float[] perLevelStats;
    public float currentSpeed = .2f;

    public override void UpdateLevel()
    {
        currentSpeed = perLevelStats[level];
    }
}
