/*
 * Replaces the current fatigue cost with the per-level table entry whenever the level changes.
 */
using UnityEngine;

public class FatigueAbility : Ability 
{
    public float[] perLevelStats;
    public float currentFatigue = 100;

    public override void UpdateLevel()
    {
        currentFatigue = perLevelStats[level];
    }
}
