/*
 * Picks one weapon prefab at random on awake and places a copy of it in every hand transform,
 * reset to the hand's origin, rotation and unit scale. activeHand can be filled by scanning the
 * hands for the first one active in the hierarchy.
 */
using UnityEngine;

public class CarryWeaponAbility : Ability
{
    public GameObject[] weapons;
    public Transform[] hands;
    public Transform activeHand;

    public override void AbilityAwake()
    {
        base.AbilityAwake();

        // Integer Random.Range excludes the upper bound, so with three weapons the index is 0, 1
        // or 2.
        int index = Random.Range(0, weapons.Length);

        this.SetWeapon(index);
    }

    void SetWeapon(int index)
    {
        foreach (var hand in hands)
        {
            // A null prefab slot leaves every hand empty; otherwise each hand gets its own
            // instance.
            if (weapons[index] != null)
            {
                var weapon = Instantiate(weapons[index]);

                weapon.transform.parent = hand;
                weapon.transform.localPosition = Vector3.zero;
                weapon.transform.localRotation = Quaternion.identity;
                weapon.transform.localScale = Vector3.one;
            }
        }
    }

    void FindActiveHand()
    {
        foreach (var hand in hands)
        {
            if (hand.gameObject.activeInHierarchy)
            {
                activeHand = hand;
                break;
            }
        }
    }
}
