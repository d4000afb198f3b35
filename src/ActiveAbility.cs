/*
 * An ability that can be active only while at least one activator and no deactivator is listed.
 * Activators may be any Unity object, each listed once, and adding or removing one reruns
 * UpdateState.
 */
using UnityEngine;
using System.Collections.Generic;

public class ActiveAbility : Ability
{
    public List<Object> activators = new List<Object>();

    [Header("Button")]
    public Sprite buttonSprite;
    public AudioClip actionSound;

    public void AddActivator(Object activator)
    {
        if (activators.Contains(activator))
            return;

        activators.Add(activator);
        UpdateState();
    }

    /// <summary>
    /// Returns false, and changes nothing, for an activator that was not listed.
    /// </summary>
    public bool RemoveActivator(Object activator)
    {
        if (!activators.Remove(activator))
            return false;

        UpdateState();
        return true;
    }

    protected override bool CanBeActive()
    {
        // Acting needs something to act on, or the ability itself.
        return base.CanBeActive() && activators.Count > 0;
    }
}
