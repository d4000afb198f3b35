/*
 * After the base start, loads the saved child count from PlayerPrefs (0 when nothing is saved). It
 * also keeps a list of grown children that callers can remove from.
 */
using UnityEngine;
using System.Collections.Generic;

public class MakeChildAbility : Ability
{
    public int childsCount;
    public List<ChildAbility> grownChildren = new List<ChildAbility>();

    public override void AbilityStart()
    {
        base.AbilityStart();

        childsCount = PlayerPrefs.GetInt("childsCount");
    }

    public void RemoveGrownChild(ChildAbility child)
    {
        grownChildren.Remove(child);
    }
}
