/*
 * Tracks egg progress filled by eating: it starts at 0, grows only while egg laying has no
 * deactivators, and UpdateToMaxValue is overridden to do nothing.
 */
using UnityEngine;

public class LayEggStatus : StatAbility
{
    LayEggAbility layEgg;

    public override void AbilityStart()
    {
        base.AbilityStart();

        this.Value = 0;

        this.layEgg = GetAbility<LayEggAbility>();
    }

    public void Eat(float amount)
    {
        if (layEgg.deactivators.Count == 0)
        {
            this.Value += amount;
        }
    }

    public override void UpdateToMaxValue()
    {
        return;
    }
}
