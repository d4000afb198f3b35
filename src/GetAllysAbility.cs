/*
 * Builds and manages the player's group of allied animals. At start, outside scene index 0, it
 * links existing children that have an ally ability and spawns random ally prefabs for the saved
 * ally count beyond the saved child count. Ally-tagged animals in the trigger become recruit
 * candidates when not yet allied and alive. Act recruits the current candidate if the group is
 * under its level cap, saves the new counts to PlayerPrefs, advances the matching mission and
 * moves on to another candidate still in range.
 */
using UnityEngine;
using System.Collections.Generic;

public class GetAllysAbility : ActiveAbility 
{
    public int alliesPerLevel = 1;

    public PlayerTriggerCollider triggerCollider;
    public AllyAbility ally;
    public List<AllyAbility> allies;
    public int alliesCount;

    MakeChildAbility makeChildAbility;

    public override void AbilityStart()
    {
        base.AbilityStart();

        // In scene index 0 no allies are gathered or spawned.
        if (Application.loadedLevel == 0)
            return;

        allies = new List<AllyAbility>();

        triggerCollider.itemCheckers.Add(this);

        makeChildAbility = GetAbility<MakeChildAbility>();

        SpawnAllies();
    }

    void SpawnAllies()
    {
        // A missing key reads as 0, so a fresh save spawns no extra allies.
        alliesCount = PlayerPrefs.GetInt("alliesCount");

        // if player has a child, find it and make it an ally
        if (makeChildAbility != null)
        {
            ChildAbility[] children = FindObjectsOfType<ChildAbility>();

            foreach (ChildAbility child in children)
            {
                AllyAbility ally = child.GetAbility<AllyAbility>();

                if (ally != null)
                {
                    ally.SetAlly(animal);
                    allies.Add(ally);
                }
            }
        }

        // spawning other allies
        
        int childrenCount = PlayerPrefs.GetInt("childsCount");

        // Saved children are counted inside alliesCount and linked above, so only the remainder is
        // spawned; e.g. 5 allies with 2 children spawns 3.
        for (int i = childrenCount; i < alliesCount; i++)
        {
            GameObject go = Instantiate(GamePrefabs.Instance.allys.RandomItem(), animal.transform.position.RandomizeXZ(2), animal.transform.rotation);
            Animal goAnimal = go.GetComponent<Animal>();

            AllyAbility goAlly = goAnimal.GetAbility<AllyAbility>();

            // The new ally is started before SetAlly so its abilities are set up first.
            goAlly.ForceStart();

            goAlly.SetAlly(animal);

            allies.Add(goAlly);
        }
    }

    public override void Act()
    {
        base.Act();

        // The cap is level times alliesPerLevel plus one; e.g. level 2 with 1 per level allows 3
        // allies, so a fourth recruit is refused with a message.
        if (allies.Count >= level * alliesPerLevel + 1)
        {
            Debug.Log("Allies overflow");
            LANRIDOR.GameManager.Instance.ShowInfo("Upgrade your group ability in shop to get more animals!");
            return;
        }

        if (ally != null && !ally.isAlly)
        {
            ally.SetAlly(animal);

            alliesCount++;
            PlayerPrefs.SetInt("alliesCount", alliesCount);

            this.RemoveActivator(ally.animal.gameObject);

            allies.Add(ally);

            LANRIDOR.GameManager.Instance.ShowInfo("You've got a new animal in your group!");

            // An adult recruit counts toward the find-female task; a grown child raises the saved
            // child count, is removed from the make-child list and counts toward the child task.
            if (ally.GetAbility<ChildAbility>() == null)
                Mission.Progress(TaskType.FindFemale, 1);
            else
            {
                makeChildAbility.childsCount++;
                PlayerPrefs.SetInt("childsCount", makeChildAbility.childsCount);
                makeChildAbility.RemoveGrownChild(ally.GetAbility<ChildAbility>());

                Mission.Progress(TaskType.GetChildToAGroup, 1);
            }

            // The recruit is no longer a candidate; another one still in range takes its place.
            this.UncheckItem(ally.animal.gameObject);
        }
    }

    public override bool CheckItem(GameObject item)
    {
        if (item.CompareTag("ally"))
        {
            Animal anotherAnimal = item.GetComponent<Animal>();

            if (anotherAnimal != null)
            {
                AllyAbility ally = anotherAnimal.GetAbility<AllyAbility>();
                ChildAbility child = anotherAnimal.GetAbility<ChildAbility>();
                Health health = anotherAnimal.GetAbility<Health>();

                // A candidate must not be allied yet and must have health above 0; a child
                // qualifies only while its child object is inactive.
                if (!ally.isAlly && health.Value > 0)
                {
                    if (child == null || !child.gameObject.activeSelf)
                    {
                        this.AddActivator(item);

                        this.ally = ally;
                    }
                }
            }

            // Every ally-tagged object is claimed even when it does not qualify as a candidate.
            return true;
        }

        return false;
    }

    public override void UncheckItem(GameObject item)
    {
        if (item.CompareTag("ally"))
        {
            this.RemoveActivator(item);

            // The candidate is replaced by the first remaining activator whose ally is not yet
            // allied, or stays null.
            ally = null;

            foreach (var c in activators)
            {
                // The activators are registered as GameObjects, so the ally is taken from each one.
                AllyAbility anotherAlly = ((GameObject)c).GetComponent<Animal>().GetAbility<AllyAbility>();
                if (anotherAlly != null && !anotherAlly.isAlly)
                {
                    ally = anotherAlly;
                    break;
                }
            }
        }
    }
}
