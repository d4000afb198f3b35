/*
 * A value kept between 0 and maxValue by its setter and reset to maxValue when the ability starts.
 * With max 100, setting 150 stores 100 and setting −5 stores 0.
 */
using UnityEngine;

public class StatAbility : Ability
{
    public float maxValue = 100;

    float currentValue;

    public float Value
    {
        get
        {
            return currentValue;
        }
        set
        {
            currentValue = Mathf.Clamp(value, 0, maxValue);
        }
    }

    public override void AbilityStart()
    {
        base.AbilityStart();

        UpdateToMaxValue();
    }

    public virtual void UpdateToMaxValue()
    {
        Value = maxValue;
    }
}
