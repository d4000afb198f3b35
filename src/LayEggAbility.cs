/*
 * Lays an egg once the egg status is full. Each Update makes the ability its own activator while
 * the status is at its maximum and removes that otherwise, and Act spawns an egg that will hatch
 * level + 1 cockroaches, empties the status and pays 50 money. In the menu the object is disabled
 * and start is skipped.
 */
using UnityEngine;

public class LayEggAbility : ActiveAbility 
{
    LayEggStatus status;
    GrowEggAbility growEgg;

    public override void AbilityAwake()
    {
        base.AbilityAwake();

        // Status and grow-egg lookups are never made in the menu, since start returns early there.
        if (inMenu)
        {
            gameObject.SetActive(false);
            return;
        }

        this.disableAbilityItself = false;
    }

    public override void AbilityStart()
    {
        if (inMenu)
            return;

        base.AbilityStart();

        status = GetAbility<LayEggStatus>();
        growEgg = GetAbility<GrowEggAbility>();
    }

    protected override void Update()
    {
        base.Update();

        if (status.Value >= status.maxValue)
            this.AddActivator(this);
        else
            this.RemoveActivator(this);
    }

    public override void Act()
    {
        base.Act();

        this.LayEgg();
    }

    public void LayEgg()
    {
        var egg = Instantiate(GamePrefabs.Instance.cockroachSimulatorItems.egg, transform.position, transform.rotation).GetComponent<CockroachEgg>();

        egg.cockroachesToSpawn = level + 1;

        status.Value = 0;

        egg.parent = this;

        LANRIDOR.GameManager.Instance.AddMoney(50);
    }
}
