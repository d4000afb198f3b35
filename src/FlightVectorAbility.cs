/*
 * Replaces the current launch angle with the per-level table entry whenever the level changes.
 */
using UnityEngine;

public class FlightVectorAbility : Ability 
{
    public float[] perLevelStats;
    public float currentVector = 45;

    public override void UpdateLevel()
    {
        currentVector = perLevelStats[level];
    }
}
