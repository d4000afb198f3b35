using UnityEngine;

public class PassiveAbility : Ability
{
    float lastTick;

    protected override void OnActivate()
    {
        base.OnActivate();

        lastTick = Time.time;
    }

    protected override void Update()
    {
        base.Update();

        // A timed ability ticks every refreshTime seconds; the default kind ticks every frame,
        // each tick then lasting the frame.
        if (type == RefreshType.TimedDelay)
        {
            if (Time.time < lastTick + refreshTime)
                return;

            lastTick = Time.time;
        }
        else
            refreshTime = Time.deltaTime;

        if (active)
            Act();
    }
}
