/*
 * After the base level update, takes the egg growing time from growTimes at the current level.
 */
using UnityEngine;

public class GrowEggAbility : Ability
{
    public float[] growTimes;
    public float currentGrowTime = 120;

    public override void UpdateLevel()
    {
        base.UpdateLevel();

        currentGrowTime = growTimes[level];
    }
}
