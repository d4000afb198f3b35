/*
 * Stores which of totalObjects variants is selected and applies it through the overridable Set; a
 * non-player with no preset choice gets a random variant at start.
 */
using UnityEngine;

public class CustomizeAbillity : Ability
{
    public int totalObjects;

    [Header("Customize")]
    public int selected = -1;

    public override void AbilityStart()
    {
        base.AbilityStart();

        if (selected < 0 && !playerAbility)
            selected = Random.Range(0, totalObjects);

        SetCustom(selected);
    }

    public void SetCustom(int set)
    {
        // An index past the last variant falls back to the first, e.g. 5 with four variants
        // becomes 0.
        if (set >= totalObjects)
            set = 0;

        selected = set;

        Set();
    }

    public void SetCustom()
    {
        Set();
    }

    protected virtual void Set()
    {

    }
}
